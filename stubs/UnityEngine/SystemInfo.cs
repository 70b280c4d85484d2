// Stand-in for Unity's UnityEngine.SystemInfo: the device id, kept in the persistent data folder.
using System;
using System.IO;

namespace UnityEngine
{
    public partial class SystemInfo
    {
        /// <summary>A GUID made once per persistent data folder and read back afterwards.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "device-id.txt");
                if (File.Exists(path)) return File.ReadAllText(path).Trim();
                var id = Guid.NewGuid().ToString("N");
                File.WriteAllText(path, id);
                return id;
            }
        }
    }
}
