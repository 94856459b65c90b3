/*
 * Sends HTTP requests with Basic authorization to a URL made by appending a caller's parameter
 * string to EndPoint, and returns the response body as text. Callers set EndPoint and
 * base64Credentials, usually through a constructor. They then call MakeRequest for the verb held
 * in Method, or MakePostRequest and MakePutRequest, which fix their own verb and may send a JSON
 * body. Every failure is logged to the summary form, together with any error body the server sent,
 * and then rethrown to the caller. Failures include transport errors, HTTP error statuses and
 * unaccepted success codes.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.IO;
using System.Linq;

namespace Excel2JIRA.REST
{
    public class RestClient
    {
        /// <summary>
        /// Used only to decode error bodies in the catch blocks; successful responses are read by a
        /// StreamReader given no explicit encoding.
        /// </summary>
        private static Encoding responseEncoding = Encoding.UTF8;

        public string EndPoint { get; set; }
        public HttpVerb Method { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// Inserted unchanged after "Basic " in the Authorization header of every request, so it
        /// must already be Base64-encoded; nothing here encodes it.
        /// </summary>
        public string base64Credentials { get; set; }

        /// <summary>
        /// EndPoint starts empty, so it must be set before a request, or WebRequest.Create receives
        /// only the parameters string.
        /// </summary>
        public RestClient()
        {
            EndPoint = "";
            Method = HttpVerb.GET;
            ContentType = "text/xml";
        }

        public RestClient(String endpoint, String base64Credentials)
        {
            EndPoint = endpoint;
            Method = HttpVerb.GET;
            ContentType = "text/xml";
            this.base64Credentials = base64Credentials;
        }
        public RestClient(string endpoint, HttpVerb method)
        {
            EndPoint = endpoint;
            Method = method;
            ContentType = "text/xml";
        }

        public RestClient(string endpoint, HttpVerb method, string postData)
        {
            EndPoint = endpoint;
            Method = method;
            ContentType = "text/xml";
        }

        /// <summary>
        /// Same as MakeRequest with an empty parameter string, so the request goes to EndPoint
        /// exactly.
        /// </summary>
        public string MakeRequest()
        {
            return MakeRequest("");
        }

        /// <summary>
        /// Issues a body-less request with the verb in Method and returns the whole response body,
        /// or an empty string when there is no response stream. The parameters are appended
        /// verbatim with no separator: EndPoint ".../issue/" plus "ABC-1" gives ".../issue/ABC-1",
        /// so the caller supplies any slash or question mark.
        /// </summary>
        public string MakeRequest(string parameters)
        {
            var request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);

            request.Headers.Add("Authorization", "Basic " + base64Credentials);
            request.Method = Method.ToString();
            // Zero length declares that no body follows; this method never opens a request stream.
            request.ContentLength = 0;
            request.ContentType = "application/json";

            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseValue = string.Empty;

                    // GetResponse already throws WebException for error statuses, so this rejects
                    // the remaining non-200 codes such as 201 or 204; the ApplicationException
                    // lands in the catch below, is logged and rethrown.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        var message = String.Format("Request failed. Received HTTP {0}",
                                                    response.StatusCode);
                        throw new ApplicationException(message);
                    }

                    // grab the response
                    using (var responseStream = response.GetResponseStream())
                        if (responseStream != null)
                            using (var reader = new StreamReader(responseStream))
                            {
                                responseValue = reader.ReadToEnd();
                            }

                    return responseValue;
                }
            }
            catch (Exception exception)
            {
                // The failing endpoint and parameters are logged first, so they appear even if
                // reading the error body fails.
                Mainframe.summaryForm.printMessage("ERROR at REST GET MakeRequest, EndPoint: " + EndPoint + ", parameters: " + parameters);
                Mainframe.summaryForm.printMessage("ERROR Desc: " + exception.Message);
                
                // Only a WebException can carry the server's reply; other exceptions get just the
                // two lines above.
                if (exception is WebException)
                {
                    var webException = (WebException)exception;
                    // Get response from the server (for debug)
                    var errorResponse = webException.Response;

                    // errorResponse is null when no reply arrived, such as on a connection
                    // failure, so GetResponseStream throws; this inner catch logs that and the
                    // original exception is still the one rethrown.
                    try
                    {
                        using (var reader = new StreamReader(errorResponse.GetResponseStream(), responseEncoding))
                        {
                            // READ THE MESSAGE FROM THE SERVER, THIS IS IMPORTANT
                            var responseValue = reader.ReadToEnd();
                            Mainframe.summaryForm.printMessage("Server response: " + responseValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        Mainframe.summaryForm.printMessage("Response read exception: " + ex.Message);
                    }
                }
                // A bare throw keeps the original exception and its stack trace, so callers see
                // the WebException or ApplicationException itself, not a wrapper.
                throw;
            }

        }

        /// <summary>
        /// Sends a POST to EndPoint plus parameters with postData as the JSON body and returns the
        /// response body; a null or empty postData sends a POST with zero length.
        /// </summary>
        public string MakePostRequest(string parameters, string postData)
        {
            var request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);

            request.Headers.Add("Authorization", "Basic " + base64Credentials);
            request.Method = HttpVerb.POST.ToString();
            request.ContentLength = 0;
            request.ContentType = "application/json";

            try
            {
                if (!string.IsNullOrEmpty(postData))
                {
                    var encoding = new UTF8Encoding();
                    var bytes = Encoding.UTF8.GetBytes(postData);
                    // ContentLength must be the UTF-8 byte count, not the character count: "é" is
                    // one char but two bytes, and a mismatched length makes the write or request
                    // fail.
                    request.ContentLength = bytes.Length;

                    // The body is written and the stream closed before GetResponse, which is the
                    // call that completes and sends the request.
                    using (var writeStream = request.GetRequestStream())
                    {
                        writeStream.Write(bytes, 0, bytes.Length);
                    }
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // Stays empty for a 204 reply or a null stream; the else below belongs to the
                    // null-stream test, not to the status test, and also returns an empty string.
                    var responseValue = string.Empty;

                    // POST accepts 200, 201 and 204; any other code that did not already throw
                    // becomes an ApplicationException.
                    if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.NoContent)
                    {
                        var message = String.Format("Request failed. Received HTTP {0}", response.StatusCode);
                        throw new ApplicationException(message);
                    }

                    // grab the response
                    if(response.StatusCode != HttpStatusCode.NoContent)
                    using (var responseStream = response.GetResponseStream())
                        if (responseStream != null)
                            using (var reader = new StreamReader(responseStream))
                            {
                                responseValue = reader.ReadToEnd();
                            }
                        else
                            return "";

                    return responseValue;
                }
            }
            catch (Exception exception)
            {
                // Unlike the GET path, the log also includes postData, so the full body sent
                // appears in the summary form.
                Mainframe.summaryForm.printMessage("ERROR at REST POST MakeRequest, EndPoint: " + EndPoint + ", parameters: " + parameters + ", postData: " + postData);
                Mainframe.summaryForm.printMessage("ERROR Desc: " + exception.Message);

                if (exception is WebException)
                {
                    var webException = (WebException)exception;
                    // Get response from the server (for debug)
                    var errorResponse = webException.Response;

                    try
                    {
                        using (var reader = new StreamReader(errorResponse.GetResponseStream(), responseEncoding))
                        {
                            // READ THE MESSAGE FROM THE SERVER, THIS IS IMPORTANT
                            var responseValue = reader.ReadToEnd();
                            Mainframe.summaryForm.printMessage("Server response: " + responseValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        Mainframe.summaryForm.printMessage("Response read exception: " + ex.Message);
                    }
                }
                throw;
            }
        }

        /// <summary>
        /// Same flow as MakePostRequest with the PUT verb and the same three accepted codes, except
        /// the body is read even for a 204, where the stream yields nothing and an empty string is
        /// returned.
        /// </summary>
        public string MakePutRequest(string parameters, string postData)
        {
            var request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);

            request.Headers.Add("Authorization", "Basic " + base64Credentials);
            request.Method = HttpVerb.PUT.ToString();
            request.ContentLength = 0;
            request.ContentType = "application/json";

            try
            {
                if (!string.IsNullOrEmpty(postData))
                {
                    var encoding = new UTF8Encoding();
                    var bytes = Encoding.UTF8.GetBytes(postData);
                    request.ContentLength = bytes.Length;

                    using (var writeStream = request.GetRequestStream())
                    {
                        writeStream.Write(bytes, 0, bytes.Length);
                    }
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseValue = string.Empty;

                    if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.NoContent)
                    {
                        var message = String.Format("Request failed. Received HTTP {0}", response.StatusCode);
                        throw new ApplicationException(message);
                    }

                    // grab the response
                    using (var responseStream = response.GetResponseStream())
                        if (responseStream != null)
                            using (var reader = new StreamReader(responseStream))
                            {
                                responseValue = reader.ReadToEnd();
                            }

                    return responseValue;
                }
            }
            catch (Exception exception)
            {
                Mainframe.summaryForm.printMessage("ERROR at REST PUT MakeRequest, EndPoint: " + EndPoint + ", parameters: " + parameters + ", postData: " + postData);
                Mainframe.summaryForm.printMessage("ERROR Desc: " + exception.Message);

                if (exception is WebException)
                {
                    var webException = (WebException)exception;
                    // Get response from the server (for debug)
                    var errorResponse = webException.Response;

                    try
                    {
                        using (var reader = new StreamReader(errorResponse.GetResponseStream(), responseEncoding))
                        {
                            // READ THE MESSAGE FROM THE SERVER, THIS IS IMPORTANT
                            var responseValue = reader.ReadToEnd();
                            Mainframe.summaryForm.printMessage("Server response: " + responseValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        Mainframe.summaryForm.printMessage("Response read exception: " + ex.Message);
                    }
                }
                throw;
            }
        }
    }
}
