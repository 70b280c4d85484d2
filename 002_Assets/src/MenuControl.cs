/*
 * Forwards main-menu calls to two inspector-assigned components. A character profile goes to the
 * character controller. Focus and panorama switches go to the main menu camera.
 */
using UnityEngine;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using UnityEngine.Assertions;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;

public class MenuControl : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector; nothing in this class assigns either field.
    /// </summary>
    [SerializeField]
    private GetOverIt.MainMenuCameraController _mainMenuCamera;

    [SerializeField]
    private CharacterController _characterController;

    public void SetCharacterProfile(CharacterProfile characterProfile)
    {
        this._characterController.SetProfile(characterProfile);
    }

    public void SetMainMenuCameraToFocus()
    {
        this._mainMenuCamera.SetToFocus();
    }

    public void SetMainMenuCameraToPanaram()
    {
        this._mainMenuCamera.SetToPanarama();
    }
}
