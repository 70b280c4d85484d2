using System;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        public static byte[] Data() { if (!IsPopulated) {return null;} return Obfuscator.DeObfuscate(data, order, key); }
        private static byte[] data = Convert.FromBase64String("g2sTuc35zuPCRErsCseNOa31HMY/jQ4tPwIJBiWJR4n4Ag4ODgoPDE35deCIq5RQY61bZnSLAB0WEUi86ym22XQKkqNRqU+J7Iaf2EagYvJqXGon+6y0xWJjbgXZpdN5dXNIousCFpgcihAHDrQm15R67N6ZKcImjQ4ADz+NDgUNjQ4OD5Y7SnBtWGYaoi/9yoSx1aJFGjiIAzqc8YfO738M03N2lS48rYirlwJbqfXuP2BaLCEl/qGAXpmJ8O1hLNFL5zj7e9xvS+Uy0gEccI+POwNR3DTwRvbb23L+Gwa1VhUGKVTQ0Oya2hzZvROHDTbGg/7zugH9sfxDPv2oJw1VnQSpiYx/ndl/tph8s1s0n+WMl3zW6QjDb/hqs9thYA0MDg8O");
        /// <summary>
        /// Belongs with this class's data and key, so changing any one of the three alone changes
        /// what Data() returns.
        /// </summary>
        private static int[] order = new int[] { 3,3,5,6,7,10,6,8,13,12,13,11,12,13,14 };
        private static int key = 15;

        public static readonly bool IsPopulated = true;
    }
}
