/*
 * Shows a native Android alert dialog through Unity's Java bridge and returns a future for the
 * button that was pressed. The future is returned at once, while the dialog itself is built later
 * on the activity's UI thread. Each button gets a Java click-listener proxy that completes the
 * shared completer with its own button value.
 */
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Unity {
    public static class AndroidAlertDialog {

        private class ButtonListner : AndroidJavaProxy {
            private readonly Completer<NativeAlertDialogButton> m_completer;
            private readonly NativeAlertDialogButton m_button;

            /// <summary>
            /// The base call names the Java interface this proxy implements, so Android can call
            /// onClick on it.
            /// </summary>
            public ButtonListner(Completer<NativeAlertDialogButton> completer, NativeAlertDialogButton button) : base("android.content.DialogInterface$OnClickListener") {
                m_completer = completer;
                m_button = button;
            }

            public void onClick(AndroidJavaObject dialog, int id) {
                m_completer.Complete(m_button);
            }
        }

        public static Future<NativeAlertDialogButton> Show(string title, string message, string positive, string negative, string neutral) {
            var completer = new Completer<NativeAlertDialogButton>();

            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Android dialogs have to be built on the UI thread, so construction runs inside
            // runOnUiThread rather than on the calling thread.
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                var builder = new AndroidJavaObject("android/app/AlertDialog$Builder", activity);

                builder.Call<AndroidJavaObject>("setTitle", title ?? "");
                builder.Call<AndroidJavaObject>("setMessage", message ?? "");
                
                // Not cancelable, so the back key or an outside tap does not close it; the future
                // is completed only from a button's onClick.
                builder.Call<AndroidJavaObject>("setCancelable", false);

                // A null label leaves that button out.
                if(positive != null) {
                    builder.Call<AndroidJavaObject>("setPositiveButton", positive, new ButtonListner(completer, NativeAlertDialogButton.Positive));
                }

                if(negative != null) {
                    builder.Call<AndroidJavaObject>("setNegativeButton", negative, new ButtonListner(completer, NativeAlertDialogButton.Negative));
                }

                if(neutral != null) {
                    builder.Call<AndroidJavaObject>("setNeutralButton", neutral, new ButtonListner(completer, NativeAlertDialogButton.Neutral));
                }

                var dialog = builder.Call<AndroidJavaObject>("create");
                dialog.Call("show");
            }));
            return completer.future;
        }
    }
}
