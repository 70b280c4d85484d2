/*
 * Stores values in PlayerPrefs under hashed names, keeping three entries per logical key: the
 * plain value, a random 16-byte IV, and the value encrypted with AES under that IV. Reads work
 * only when all three entries exist, and the decrypted copy must equal the plain one. A mismatch
 * yields the default, so a plain value edited by hand is ignored. Numbers are stored as their
 * string form and parsed back on read.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace DraneTro.Storage
{
    /// <summary>
    /// The fields are shared by every call, and m_vector in particular is refilled on each
    /// SetString.
    /// </summary>
    public class CryptedPlayerPrefsStorage : IStorage
    {
        private readonly RandomNumberGenerator m_random;
        private readonly byte[] m_key;
        private readonly RijndaelManaged m_rm;
        private readonly MD5CryptoServiceProvider m_md5;
        private readonly UTF8Encoding m_encoding;
        private readonly byte[] m_vector;

        public CryptedPlayerPrefsStorage(string cryptKey)
        {
            m_random = RandomNumberGenerator.Create();
            m_vector = new byte[16];
            m_rm = new RijndaelManaged();
            m_encoding = new UTF8Encoding();
            m_md5 = new MD5CryptoServiceProvider();

            // Only the first 32 UTF-8 bytes of the key are kept, giving a 256-bit AES key. A
            // 40-byte key is cut to 32 bytes, and one of 31 bytes throws.
            m_key = Encoding.UTF8.GetBytes(cryptKey);
            if (m_key.Length < 32)
                throw new ArgumentOutOfRangeException("cryptKey", "cryptKey too short");

            Array.Resize(ref m_key, 32);
        }

        public bool Save()
        {
            PlayerPrefs.Save();
            return true;
        }

        /// <summary>
        /// Clears every PlayerPrefs entry, including ones this class did not write.
        /// </summary>
        public void DeleteAll() => PlayerPrefs.DeleteAll();

        public void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(GetRawKey(key));
            PlayerPrefs.DeleteKey(GetCryptedKey(key));
            PlayerPrefs.DeleteKey(GetIVKey(key));
        }

        /// <summary>
        /// The default is turned into a string and parsed again, so a missing key or a failed match
        /// still gives defaultValue, and text that is not a number also falls back to it.
        /// </summary>
        public float GetFloat(string key, float defaultValue = 0) =>
            float.TryParse(GetString(key, defaultValue.ToString()), out float res) ? res : defaultValue;

        public int GetInt(string key, int defaultValue = 0) =>
            int.TryParse(GetString(key, defaultValue.ToString()), out int res) ? res : defaultValue;

        public string GetString(string key, string defaultValue = "\"\"")
        {
            // A partly written key, where only some of the three entries exist, counts as absent
            // here.
            if (!HasKey(key)) return defaultValue;

            // FromBase64String throws a FormatException on text that is not valid Base64 instead
            // of returning the default.
            var iv = Convert.FromBase64String(PlayerPrefs.GetString(GetIVKey(key)));
            // RijndaelManaged uses a 128-bit block by default, so the IV must be exactly 16 bytes.
            if (iv.Length != 16) return defaultValue;

            var rawString = PlayerPrefs.GetString(GetRawKey(key));
            var cryptedString =
                m_encoding
                    .GetString(Decrypt(Convert.FromBase64String(PlayerPrefs.GetString(GetCryptedKey(key))), iv));

            // Returns the stored plain value only when it equals the decrypted copy.
            return rawString != cryptedString ? defaultValue : rawString;
        }

        public bool HasKey(string key)
        {
            var raw = PlayerPrefs.HasKey(GetRawKey(key));
            var crypto = PlayerPrefs.HasKey(GetCryptedKey(key));
            var iv = PlayerPrefs.HasKey(GetIVKey(key));

            // True only when all three entries exist; if all are missing it is false, and any mix
            // of present and missing is also false.
            return raw == crypto && crypto == iv
                ? raw
                : false;
        }

        public void SetFloat(string key, float value) => SetString(key, value.ToString());

        public void SetInt(string key, int value) => SetString(key, value.ToString());

        public void SetString(string key, string value)
        {
            // A fresh random IV on each write means the same value encrypts to different
            // ciphertext every time.
            m_random.GetBytes(m_vector);

            PlayerPrefs.SetString(GetRawKey(key), value);
            PlayerPrefs.SetString(GetIVKey(key), Convert.ToBase64String(m_vector));
            PlayerPrefs.SetString(GetCryptedKey(key),
                Convert.ToBase64String(Encrypt(m_encoding.GetBytes(value), m_vector)));
        }

        /// <summary>
        /// The three suffixes give each logical key three distinct storage names, and hashing hides
        /// the original key name.
        /// </summary>
        private string GetRawKey(string key) => Md5(key + "%%rw");

        private string GetCryptedKey(string key) => Md5(key + "%%t");

        private string GetIVKey(string key) => Md5(key + "%%iv");

        /// <summary>
        /// Each of the 16 hash bytes becomes two lowercase hex digits, with byte 0x0A written as
        /// "0a", so the result is 32 characters.
        /// </summary>
        private string Md5(string key)
        {
            var md5Bytes = m_md5.ComputeHash(m_encoding.GetBytes(key));
            var md5 = "";
            for (var i = 0; i < md5Bytes.Length; i++)
            {
                md5 += Convert.ToString(md5Bytes[i], 16).PadLeft(2, '0');
            }

            return md5.PadLeft(32, '0');
        }

        private byte[] Encrypt(byte[] buffer, byte[] vector)
        {
            using (var encryptor = m_rm.CreateEncryptor(m_key, vector))
                return Transform(buffer, encryptor);
        }

        private byte[] Decrypt(byte[] buffer, byte[] vector)
        {
            using (var decryptor = m_rm.CreateDecryptor(m_key, vector))
                return Transform(buffer, decryptor);
        }

        private byte[] Transform(byte[] buffer, ICryptoTransform transform)
        {
            using (var stream = new MemoryStream())
            {
                // Disposing the CryptoStream before reading the buffer flushes the final padded
                // block, which would otherwise be missing from the output.
                using (var cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
                {
                    cs.Write(buffer, 0, buffer.Length);
                }

                return stream.ToArray();
            }
        }
    }
}
