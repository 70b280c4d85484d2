/*
 * Holds advanced settings for an AppCenterBehavior. Awake only checks that one sits on the same
 * GameObject, and logs an error if it does not.
 */
using UnityEngine;

[HelpURL("https://docs.microsoft.com/en-us/appcenter/sdk/crashes/unity")]
public class AppCenterBehaviorAdvanced : MonoBehaviour
{
    public AppCenterSettingsAdvanced SettingsAdvanced;

    void Awake()
    {
        if (this.gameObject.GetComponent<AppCenterBehavior>() == null)
        {
            Debug.LogError("App Center Behavior Advanced should have the App Center Behavior instance attached to the same game object.");
        }
    }
}
