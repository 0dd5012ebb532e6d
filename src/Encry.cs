using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the client's own files (the account history and the cached tables): AES-CBC with a
/// fixed key, written as Base64 text. Decrypt reads only what Encrypt wrote.
/// </summary>
public static class Encry
{
    private static readonly byte[] sKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Encry.Key"));
    private static readonly byte[] sIv = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("Encry.Iv"));

    public static string Encrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.CreateEncryptor(sKey, sIv).TransformFinalBlock(data, 0, data.Length));
        }
    }

    public static string Decrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(aes.CreateDecryptor(sKey, sIv).TransformFinalBlock(data, 0, data.Length));
        }
    }
}
