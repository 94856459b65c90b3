namespace Excel2JIRA.REST {
    /// <summary>
    /// The constructors set only the private fields, and the public properties keep separate
    /// values.
    /// </summary>
    class RestQuery {
        public string Url { get; set; }
        public string Method { get; set; }
        public string Data { get; set; }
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
