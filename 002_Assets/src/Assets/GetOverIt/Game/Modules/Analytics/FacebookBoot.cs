/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
namespace Assets.GetOverIt.Game.Modules.Analytics
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class FacebookBoot : MonoBehaviour
    {
    }
}
