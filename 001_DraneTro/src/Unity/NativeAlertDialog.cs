/*
 * Public entry point for native alert dialogs; every call goes to the Android implementation, and
 * the button labels are optional.
 */
using DraneTro.Async;

namespace DraneTro.Unity {
    public static class NativeAlertDialog {


        public static Future<NativeAlertDialogButton> Show(string title, string message, string positive = null, string negative = null, string neutral = null) {
            return AndroidAlertDialog.Show(title, message, positive, negative, neutral);
        }
    }
}
