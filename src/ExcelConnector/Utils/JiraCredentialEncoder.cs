using System;
using System.Text;

namespace ExcelConnector.Utils
{
    class JiraCredentialEncoder
    {
        /// <summary>
        /// Base64 of UTF-8 "username:password"; for example "a:b" gives "YTpi".
        /// </summary>
        public static string GetEncodedCredentials(string username, string password)
        {
            var mergedCredentials = String.Format("{0}:{1}", username, password);
            var byteCredentials = Encoding.UTF8.GetBytes(mergedCredentials);
            return Convert.ToBase64String(byteCredentials);
        }
    }
}
