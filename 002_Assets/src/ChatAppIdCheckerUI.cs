/*
 * Every frame, also in edit mode, shows a red warning in Description while the Photon settings
 * lack a chat AppId, and clears the text once one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

[ExecuteInEditMode]
public class ChatAppIdCheckerUI : MonoBehaviour
{
    public Text Description;

    public void Update()
    {
        if (string.IsNullOrEmpty(PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat))
        {
            Description.text = "<Color=Red>WARNING:</Color>\nPlease setup a Chat AppId in the PhotonServerSettings file.";
        }
        else
        {
            Description.text = string.Empty;
        }
    }
}
