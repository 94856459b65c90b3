/*
 * No-response exception whose message says the method's request to the full URI timed out.
 */
using System.Net;

namespace ExcelConnector.REST
{
    public class TimeoutException : NoResponseException
    {
        public TimeoutException(HttpWebRequest request, System.Exception inner)
            : base(request, request.Method + " request to '" + request.RequestUri + "' timed out", inner)
        {
        }
    }
}
