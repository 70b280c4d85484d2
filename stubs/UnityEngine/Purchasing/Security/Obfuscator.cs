// Stand-in for Unity IAP's UnityEngine.Purchasing.Security.Obfuscator: hands the bytes back
// UNCHANGED. Nothing is decoded here; the stand-in validator never reads them.
namespace UnityEngine.Purchasing.Security
{
    public static partial class Obfuscator
    {
        public static byte[] DeObfuscate(byte[] data, int[] order, int key)
        {
            return data;
        }
    }
}
