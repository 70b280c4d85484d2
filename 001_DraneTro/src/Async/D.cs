using UnityEngine;

namespace DraneTro.Async {
    /// <summary>
    /// Short debug log: D.Log joins its arguments with spaces.
    /// </summary>
    public static class D {

        public static void Log(params object[] args) {
            Debug.Log(string.Join(" ", args));
        }

        public static void LogFormat(string format, params object[] args) {
            Debug.LogFormat(format, args);
        }
    }
}
