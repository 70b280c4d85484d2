/*
 * Stores an int as four byte-sized storage entries: the value is XORed with a fixed mask, split
 * low byte first, and each byte goes to its own suffixed key. Reads undo both steps, and one
 * shared static buffer carries the bytes between Unpack, Pack and the storage calls.
 */
using DraneTro.Storage;


namespace Assets.game.logic
{
    public static class SafeStorageExtensions
    {
        static byte[] s_bytes4 = new byte[]{0,0,0,0};
        /// <summary>
        /// Slot suffixes in byte order: key "coins" uses "coins__i" for the lowest byte, up to
        /// "coins__q" for the highest.
        /// </summary>
        static string[] s_suff = new string[] { "__i", "__p", "__l", "__q" };

        private static void Unpack(int value, byte[] bytes)
        {
            uint uvalue = (uint)value;

            uvalue ^= 0x55C4436C;

            bytes[0] = (byte)uvalue;
            bytes[1] = (byte)((uvalue >> 8));
            bytes[2] = (byte)((uvalue >> 16));
            bytes[3] = (byte)((uvalue >> 24));
        }

        private static int Pack(byte[] bytes)
        {
            uint uvalue = 0;
            uvalue |= (uint)bytes[0];
            uvalue |= (uint)bytes[1] << 8;
            uvalue |= (uint)bytes[2] << 16;
            uvalue |= (uint)bytes[3] << 24;

            uvalue ^= 0x55C4436C;

            return (int)uvalue;
        }

        public static bool HasSafeInt(this IStorage storage, string key)
        {
            for (int i=0; i<4; ++i)
                if (!storage.HasKey(key + s_suff[i])) return false;
            return true;
        }

        public static int GetSafeInt(this IStorage storage, string key, int defaultValue)
        {
            // The buffer is filled from the default first, so each missing slot falls back to that
            // byte of defaultValue; if no slot exists the result equals defaultValue.
            Unpack(defaultValue, s_bytes4);
            for (int i=0; i<4; ++i)
                s_bytes4[i] = (byte)storage.GetInt(key + s_suff[i], s_bytes4[i]);
            return Pack(s_bytes4);
        }

        public static void SetSafeInt(this IStorage storage, string key, int value)
        {
            Unpack(value, s_bytes4);
            for (int i=0; i<4; ++i)
                storage.SetInt(key + s_suff[i], s_bytes4[i]);
        }
    }
}
