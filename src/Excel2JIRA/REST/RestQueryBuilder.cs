using System.Collections.Generic;
using Excel2JIRA.Constants;

namespace Excel2JIRA.REST
{
    /// <summary>
    /// This class is used for creating rest query
    /// </summary>
    class RestQueryBuilder
    {
        /// <summary>
        /// Builidng query
        /// </summary>
        /// <param name="url">Jira url</param>
        /// <param name="arguments">List of url arguments</param>
        /// <param name="method">HTTP Method</param>
        /// <param name="data">Data which we sent</param>
        /// <returns>RestQuery object</returns>
        public static RestQuery BuildQuery(string url, List<string> arguments = null, string method = "GET", string data = null)
        {
            RestQuery restQuery = null;

            // A null or empty list leaves the url unchanged.
            if (arguments != null)
            {
                foreach (string argument in arguments)
                {
                    // Each argument is added with a trailing slash and its text is not escaped.
                    // For example, base "b" with ["issue", "K-1"] gives "bissue/K-1/".
                    url = string.Format("{0}{1}/", url, argument);
                }
            }

            restQuery = new RestQuery(url, method, data);

            return restQuery;
        }
    }
}
