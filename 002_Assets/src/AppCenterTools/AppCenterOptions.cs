/*
 * Waits one second after the scene starts, then passes the Inspector flag to App Center Crashes to
 * turn reporting of unhandled exceptions on or off.
 */
using System.Collections;
using Microsoft.AppCenter.Unity.Crashes;
using UnityEngine;

namespace AppCenterTools
{
    public class AppCenterOptions : MonoBehaviour
    {
        [SerializeField]
        private bool reportUnhandledExceptions = true;

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so the wait does not block the frame.
        /// </summary>
        private IEnumerator Start()
        {
            //Delay Crash enabling by 1 sec.
            yield return new WaitForSeconds(1);
            Crashes.ReportUnhandledExceptions(reportUnhandledExceptions);
        }
    }
}
