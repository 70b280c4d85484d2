using System.Text;

namespace DraneTro.Security.Crypt
{
    /// <summary>
    /// The text's UTF-8 bytes XOR the key's UTF-8 bytes repeated; the same operation decrypts.
    /// </summary>
    public class XorCrypt : ICrypt
    {
        private readonly byte[] m_key;

        public XorCrypt(string key)
        {
            m_key = Encoding.UTF8.GetBytes(key);
        }

        public byte[] Encrypt(string text)
        {
            return Xor(Encoding.UTF8.GetBytes(text));
        }

        public string Decrypt(byte[] data)
        {
            return Encoding.UTF8.GetString(Xor(data));
        }

        private byte[] Xor(byte[] data)
        {
            var result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = (byte)(data[i] ^ m_key[i % m_key.Length]);
            return result;
        }
    }
}
