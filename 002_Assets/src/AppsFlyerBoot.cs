/*
 * On Start, passes the serialized dev key and the app's bundle identifier to AppsFlyer, then
 * initializes the SDK with that key.
 */
using UnityEngine;

public class AppsFlyerBoot : MonoBehaviour
{
	[SerializeField]
	string devKey;

	[Header("iOS")]
	[Tooltip("Apple app ID. You should enter the number only and not the \"ID\" prefix")]
	[SerializeField]
	string iosAppID;

    void Start()
    {
		AppsFlyer.setAppsFlyerKey(devKey);
		AppsFlyer.setAppID(Application.identifier);
		AppsFlyer.init(devKey);
    }
}
