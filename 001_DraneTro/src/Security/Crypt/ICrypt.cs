namespace DraneTro.Security.Crypt
{
    /// <summary>
    /// Turns text into stored bytes and back; Decrypt(Encrypt(s)) gives s.
    /// </summary>
    public interface ICrypt
    {
        byte[] Encrypt(string text);

        string Decrypt(byte[] data);
    }
}
