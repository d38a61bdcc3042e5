using System;
using System.Text;

namespace SelbeRio.Common
{
    /// <summary>
    /// Base64 over UTF-8. A bad input to Base64Decode throws FormatException.
    /// </summary>
    public static class StringUtils
    {
        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        public static string Base64Decode(string base64EncodedData)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData));
        }
    }
}
