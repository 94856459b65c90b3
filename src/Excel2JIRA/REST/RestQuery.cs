namespace Excel2JIRA.REST {
    /// <summary>
    /// The constructors set the private fields, and the public properties read and write those
    /// fields.
    /// </summary>
    class RestQuery {
        public string Url { get { return url; } set { url = value; } }
        public string Method { get { return method; } set { method = value; } }
        public string Data { get { return data; } set { data = value; } }
        private string url;
        /// <summary>
        /// Used when the one-argument constructor gives no method.
        /// </summary>
        private string method = "GET";
        private string data;

        public RestQuery(string url) {
            this.url = url;
        }

        public RestQuery(string url, string method) {
            this.url = url;
            this.method = method;
        }

        public RestQuery(string url, string method, string data) {
            this.url = url;
            this.method = method;
            this.data = data;
        }
    }
}
