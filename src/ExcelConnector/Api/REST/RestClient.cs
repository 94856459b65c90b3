/*
 * Thin HTTP client over HttpWebRequest for the Jira REST API. It joins a base endpoint with
 * request paths and adds Basic credentials on authorized calls. MakeRequestAsync is the core: it
 * sends the request and returns the response even for HTTP error codes, throwing only when no
 * response exists. The verb wrappers feed it, and the string-returning MakeRequest overloads read
 * the body, accept only success codes, and turn failures into ApplicationException, status-name
 * strings or a message box.
 */
using System;
using System.Text;
using System.Net;
using System.Xml.XPath;
using log4net;
using System.Reflection;
using System.IO;
using Newtonsoft.Json;
using ExcelConnector.Models.Configuration;
using ExcelConnector.Api.REST.Models;
using System.Windows.Forms;
using ExcelConnector.Extensions;

namespace ExcelConnector.Api.REST
{
    public class RestClient
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private const string DEFAULT_CONTENT_TYPE = "application/json; charset=utf-8";
        /// <summary>
        /// In milliseconds, 180 seconds; it takes effect only when the settings object is null.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 180000;

        private String url;
        /// <summary>
        /// Placed after "Basic " in the Authorization header on authorized calls; a null value
        /// leaves the header as "Basic " alone.
        /// </summary>
        private string base64Credentials;

        public RestClient(string endpoint, string base64Credentials = null)
        {
            url = endpoint;
            this.base64Credentials = base64Credentials;

            // ServicePointManager settings are process-wide, so creating any client changes them
            // for every HTTP call in the process. The OR keeps protocols already enabled and adds
            // TLS 1.0 through 1.2.
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

        }

        public HttpWebResponse MakeGetRequestAsync(string requestPath, int timeout = DEFAULT_TIMEOUT, bool authorized = true)
        {
            return MakeRequestAsync(requestPath, HttpVerb.GET, "", RestClient.DEFAULT_CONTENT_TYPE, timeout, authorized);
        }

        public HttpWebResponse MakePostRequestAsync(string requestPath, string requestBody,
            int timeout = DEFAULT_TIMEOUT, bool authorized = true)
        {
            return MakeRequestAsync(requestPath, HttpVerb.POST, requestBody, RestClient.DEFAULT_CONTENT_TYPE, timeout, authorized);
        }

        public HttpWebResponse MakePutRequestAsync(string requestPath, string requestBody,
           int timeout = DEFAULT_TIMEOUT, bool authorized = true)
        {
            return MakeRequestAsync(requestPath, HttpVerb.PUT, requestBody, RestClient.DEFAULT_CONTENT_TYPE, timeout, authorized);
        }

        public HttpWebResponse MakeDeleteRequestAsync(string requestPath, string requestBody,
            int timeout = DEFAULT_TIMEOUT, bool authorized = true)
        {
            return MakeRequestAsync(requestPath, HttpVerb.DELETE, requestBody, RestClient.DEFAULT_CONTENT_TYPE, timeout, authorized);
        }

        public HttpWebResponse MakeRequestAsync(string requestPath, HttpVerb requestType = HttpVerb.GET, string requestBody = "",
            string contentType = RestClient.DEFAULT_CONTENT_TYPE,
            int timeout = DEFAULT_TIMEOUT, bool authorized = true)
        {
            // Plain concatenation with no separator added, so the endpoint and the path together
            // must form the slashes of the final URL.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url + requestPath);

            if (authorized)
            {
                log.Debug($"Sending authorized {requestType} request to {webRequest.RequestUri}");
                webRequest.Headers.Add("Authorization", "Basic " + base64Credentials);
            }
            else
            {
                log.Debug($"Sending unauthorized {requestType} request to {webRequest.RequestUri}");
            }

            webRequest.Method = requestType.ToString();
            webRequest.ContentType = contentType;
            // When the settings object is present, the timeout argument is not used and the
            // setting is read as seconds: 60 becomes 60000 ms.
            if (Properties.Settings.Default != null)
            {
                webRequest.Timeout = (int)Properties.Settings.Default.Timeout * 1000;
            }
            else
            {
                webRequest.Timeout = timeout;
            }


            try
            {
            if (!String.IsNullOrEmpty(requestBody))
            {
                // ContentLength must be the byte count, not the character count: a two-byte UTF-8
                // character such as "é" adds 2. It has to be set before GetRequestStream opens the
                // body.
                var bytes = Encoding.GetEncoding("UTF-8").GetBytes(requestBody);
                webRequest.ContentLength = bytes.Length;

                using (var stream = webRequest.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            else {
                // A null or empty body sends an explicit zero length, and no request stream is
                // opened.
                webRequest.ContentLength = 0;
            }

                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();

                if (response == null)
                {
                    log.Warn($"Got null response when querying Jira REST API ({requestPath})");
                    throw new NoResponseException(webRequest);
                }

                return response;

            }
            catch (WebException webEx)
            {
                log.Warn($"Request failed. Status: {webEx.Status}, Message: {webEx.Message}");

                // HTTP error statuses arrive as a WebException that carries a response. Returning
                // that response lets callers read the status and body, so a 404 comes back as an
                // ordinary response object.
                if (webEx.Response != null)
                {
                    return (HttpWebResponse)webEx.Response;
                }

                // Reached only when no response came back at all. A timeout becomes
                // TimeoutException; any other status, such as a failed name lookup or a refused
                // connection, becomes ECConnectionErrorException naming the base URL.
                if (webEx.Status == WebExceptionStatus.Timeout)
                {
                    log.Warn($"{requestType} request to '{requestPath}' timed out");
                    throw new Models.TimeoutException(webRequest, webEx);
                }
                else
                {
                    log.Warn($"{requestType} request to '{requestPath}' was not completed. WebExceptionStatus is {webEx.Status}");
                    throw new Exceptions.ECExceptions.ECConnectionErrorException(url);
                }
            }
        }

        /// <summary>
        /// Authorized GET that returns the body as text, but only for HTTP 200. Any other status,
        /// including 201 and 204, throws ApplicationException, which the catch below does not
        /// handle.
        /// </summary>
        public string MakeRequest(string parameters, int timeout = DEFAULT_TIMEOUT, bool authorized = true)
        {

            try
            {
                using (HttpWebResponse response = MakeGetRequestAsync(parameters, timeout, true))
                {

                    string data = string.Empty;
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        string fault = string.Format("Request failed. Received HTTP {0}",
                            response.StatusCode);
                        throw new ApplicationException(fault);
                    }
                    using (Stream stream = response.GetResponseStream())
                    {
                        if (stream != null)
                        {
                            using (var reader = new StreamReader(stream))
                            {
                                data = reader.ReadToEnd();
                            }
                        }
                    }
                    return data;
                }

            }
            catch (WebException webEx)
            {
                // A WebException here makes the method return the status name, such as "NotFound",
                // instead of the body.
                log.Error("Request failed. " + webEx.Message);
                HttpWebResponse response = webEx.Response as HttpWebResponse;
                string data = string.Empty;
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            data = reader.ReadToEnd();
                        }
                    }
                }
                return response == null ? HttpStatusCode.InternalServerError.ToString() : response.StatusCode.ToString();
            }
        }

        /// <summary>
        /// Post, put and delete are always authorized and pass the default timeout. They then share
        /// the private reader below, which accepts 200, 201 and 204.
        /// </summary>
        public string MakePostRequest(string parameters, string postData)
        {
            HttpWebResponse response = MakePostRequestAsync(parameters, postData, DEFAULT_TIMEOUT, true);
            return MakeRequest(response);
        }

        public string MakePutRequest(string parameters, string postData)
        {
            HttpWebResponse response = MakePutRequestAsync(parameters, postData, DEFAULT_TIMEOUT, true);
            return MakeRequest(response);
        }

        public string MakeDeleteRequest(string parameters, string postData)
        {
            HttpWebResponse response = MakeDeleteRequestAsync(parameters, postData, DEFAULT_TIMEOUT, true);
            return MakeRequest(response);
        }

        /// <summary>
        /// Takes ownership of the response and disposes it. On a status other than 200, 201 or 204,
        /// the body is read into the exception message, which keeps the HTTP status.
        /// </summary>
        private string MakeRequest(HttpWebResponse requestAsyncResponse)
        {
            try
            {
                using (HttpWebResponse response = requestAsyncResponse)
                {
                    string data = string.Empty;
                    if ((response.StatusCode != HttpStatusCode.OK) 
                        && (response.StatusCode != HttpStatusCode.Created)
                        && (response.StatusCode != HttpStatusCode.NoContent))
                    {
                        string fault = $"Request failed. Received HTTP {response.StatusCode}";
                        using (Stream stream = response.GetResponseStream())
                        {
                            if (stream != null)
                            {
                                using (var reader = new StreamReader(stream))
                                {
                                    data = reader.ReadToEnd();
                                }
                            }
                        }

                        string details = data;
                        try
                        {
                            // If the body parses as ErrorResponeTemplate with errors, its ToString
                            // replaces the raw text. Malformed JSON is swallowed, so the raw body
                            // is used instead.
                            ErrorResponeTemplate errorResponeTemplate = JsonConvert.DeserializeObject<ErrorResponeTemplate>(data);
                            if (errorResponeTemplate?.errors != null)
                            {
                                details = errorResponeTemplate.ToString();
                            }
                        }
                        catch (JsonException)
                        {
                        }
                        throw new ApplicationException($"Request failed. Received HTTP {response.StatusCode}. {details}");

                    }
                    using (Stream stream = response.GetResponseStream())
                    {
                        if (stream != null)
                        {
                            using (var reader = new StreamReader(stream))
                            {
                                data = reader.ReadToEnd();
                            }
                        }
                    }
                    return data;
                }

            }
            catch (WebException webEx)
            {
                log.Error("Connection failed. Message: " + webEx.Message);
                log.ErrorStackTrace(webEx);
                // A failed connection is rethrown to the caller. Any other WebException reads the
                // body, parses it as ErrorTemplate, and returns the status name as text.
                if (webEx.Status.Equals(WebExceptionStatus.ConnectFailure))
                {
                    throw webEx;
                }
                HttpWebResponse response = webEx.Response as HttpWebResponse;
                string data = string.Empty;

                using (Stream stream = response.GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            data = reader.ReadToEnd();
                        }
                    }
                }
                ErrorTemplate errorResponeTemplate = JsonConvert.DeserializeObject<ErrorTemplate>(data);
                // MessageBox.Show is modal, so this network path waits until the user closes the
                // box before it returns.
                MessageBox.Show(string.Format(Translations.translate.RestClientRequestFailed, response.StatusCode, errorResponeTemplate.ToString()));
                return response == null ? HttpStatusCode.InternalServerError.ToString() : response.StatusCode.ToString();
            }
        }
    }
}
