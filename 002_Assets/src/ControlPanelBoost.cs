using UnityEngine;
using UnityEngine.UI;

public class ControlPanelBoost : MonoBehaviour
{
    public bool active;

    public GameObject panel;

    [Header("Boost - JetPack")]
    public GameObject boost_JetPack;

    [Header("Boost - Gravity")]
    public GameObject boost_Gravity;

    [Header("Boost - Box")]
    public GameObject boost_Box;

    [Header("Boost - Jumper")]
    public GameObject boost_Jumper;



    // Start is called before the first frame update
    void Start()
    {
        active = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// active is set true in Start, so the first call shows the panel and dims to 0.4. The next
    /// call hides it and restores full alpha; after ChangeBoost hid it, the next call shows it
    /// again. Needs a CanvasGroup on this object.
    /// </summary>
    public void OnOffPanel()
    {
        // Every boost icon is hidden before toggling.
        ClearPanelBoost();
        panel.SetActive(active);
        if(active)
        {
            this.GetComponent<CanvasGroup>().alpha = 0.4f;
        }
        else
        {
            this.GetComponent<CanvasGroup>().alpha = 1f;
        }
        active = !active;
    }
    /// <summary>
    /// ids 2, 3 and 4 map to Gravity, Box and Jumper. 1 and any other value fall through to
    /// JetPack. Other icons are not cleared here.
    /// </summary>
    public void ChangeBoost(int id_boost)
    {
        switch(id_boost)
        {
            case (2):
                boost_Gravity.SetActive(true);
                break;
            case (3):
                boost_Box.SetActive(true);
                break;
            case (4):
                boost_Jumper.SetActive(true);
                break;
            case (1):
            default:
                boost_JetPack.SetActive(true);
                break;
        }
        this.GetComponent<CanvasGroup>().alpha = 1f;
        panel.SetActive(false);
        active = true;
    }

    void ClearPanelBoost()
    {
        boost_JetPack.SetActive(false);
        boost_Gravity.SetActive(false);
        boost_Box.SetActive(false);
        boost_Jumper.SetActive(false);
    }
}
