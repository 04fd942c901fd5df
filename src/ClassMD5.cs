namespace Comp
{
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// MD5 hash of a string as 32 upper-case hex digits.
    /// </summary>
    public static class ClassMD5
    {
        public static string GetHash(string s)
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(s));
            StringBuilder sb = new StringBuilder();
            foreach (byte x in hash)
            {
                sb.Append(x.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
