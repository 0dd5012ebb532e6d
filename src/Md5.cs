using System.Security.Cryptography;
using System.Text;

public static class Md5
{
    /// <summary>
    /// MD5 of the UTF-8 bytes as 32 lower-case hex digits, the form the server sends for the
    /// pay-order check and expects for hashed passwords.
    /// </summary>
    public static string GetMd5Str(string str)
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
        StringBuilder sb = new StringBuilder(32);
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
