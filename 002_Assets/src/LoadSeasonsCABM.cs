/*
 * Downloads season asset bundles one at a time through the CustomABM singleton and lists which
 * ones are cached. Start first rebuilds that list, then configures the downloader's cache path,
 * URL, retry interval and callbacks, and queues the first season; the button queues the next one.
 * Each completed bundle is stored, which also advances the index of the next season to fetch, and
 * it triggers a list rebuild.
 */
using System;
using System.Collections.Generic;
using DraneTro.ViewHelper;
using UnityEngine;
using UnityEngine.UI;

public class LoadSeasonsCABM : MonoBehaviour
{
    public List<string> seasons = new List<string>();
    public List<AssetBundle> seasonsDownloaded = new List<AssetBundle>();

    public Image progressBar;
    public Text progressPercent;
    public Button nextSeason;
    public Transform cachedSeasonContainer;

    public string IOSUrl_Debug = "//";
    public string IOSUrl = "//";
    public string AndroidUrl_Debug = "static.bundles.example/android-debug-googleplay/";
    public string AndroidUrl = "static.bundles.example/android-googleplay/";
    
    
    void Start()
    {
        GetCachedSeasons();
        PrepareSeasons();
        nextSeason.onClick.AddListener(() => LoadNextSeason());
    }

    void PrepareSeasons()
    {
        CustomABM api = CustomABM.Instance;

        api.SetCachePath("Seasons");
        api.SetBundlesUrl(AndroidUrl);
        api.SetRetryInterval(5).OnError(ShowErrPopup).OnComplete(DownloadDone).OnUpdate(UpdateProgressInUI);

        api.AddToDownloadQueue(seasons[0]);
    }

    void GetCachedSeasons()
    {
        foreach (Transform item in cachedSeasonContainer)
        {
            Destroy(item.gameObject);
        }

        // Entries are cloned from the first child of the container's parent, so that template must
        // carry a Text component.
        GameObject prefab = cachedSeasonContainer.parent.GetChild(0).gameObject;

        for (int i = 0; i < seasons.Count; i++)
        {
            GameObject entry = Instantiate(prefab, cachedSeasonContainer);
            entry.transform.localScale = Vector3.one;
            entry.GetComponent<Text>().text = "Bundle " + seasons[i] + " - " + (CustomABM.CachedBundleExist(seasons[i]) ? "Cached" : "Need download");
        }
    }

    void ShowErrPopup(string errMsg)
    {
        Debug.Log(errMsg);
    }

    void DownloadDone(AssetBundle bundle)
    {
        seasonsDownloaded.Add(bundle);

        // After the first successful download, retries wait 60 instead of 5.
        CustomABM.Instance.SetRetryInterval(60);

        foreach (string scenePath in bundle.GetAllScenePaths())
        {
            Debug.Log(scenePath);
        }

        GetCachedSeasons();
    }
    void UpdateProgressInUI(string bundle, float progress)
    {
        progressBar.fillAmount = progress;
        progressPercent.text = bundle+": "+(progress*100f)+"%";
    }

    public void LoadNextSeason()
    {
        // The downloaded count doubles as the next index: with three seasons and one downloaded,
        // seasons[1] is queued.
        if(seasonsDownloaded.Count < seasons.Count)
        CustomABM.Instance.AddToDownloadQueue(seasons[seasonsDownloaded.Count]);
    }
}
