// Stand-in for a JIRA server and its add-ons (the Excel add-ins' server side): an HttpListener on
// 127.0.0.1 that serves the JIRA REST requests the add-ins make from in-memory data seeded from seed.json.
// Console: JiraServer.exe --port 8089 [--cloud]; in-process: new Server(port: 0, cloud: false).Start().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JiraServer
{
    /// <summary>
    /// One request: method, path, decoded path and query values, body and the authenticated user.
    /// </summary>
    internal class Request
    {
        public string Method;
        public string Body;
        public JObject User;
        public readonly Dictionary<string, string> Args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private JToken json;

        public string this[string name]
        {
            get { return Args.TryGetValue(name, out var v) ? v : null; }
        }

        public JToken Json
        {
            get { return json ?? (json = Store.Parse(Body) ?? new JObject()); }
        }

        public int Int(string name, int otherwise)
        {
            return int.TryParse(this[name], out var n) ? n : otherwise;
        }
    }

    /// <summary>
    /// One answer: status, body and its content type.
    /// </summary>
    internal class Reply
    {
        public int Status = 200;
        public string Body = "";
        public string Type = "application/json;charset=UTF-8";
    }

    /// <summary>
    /// The stand-in server: a route table over the data of one Store.
    /// </summary>
    public partial class Server
    {
        private readonly List<(string Method, Regex Path, string Only, bool Anonymous, Func<Request, Reply> Handle)> routes = new List<(string, Regex, string, bool, Func<Request, Reply>)>();
        private readonly HttpListener listener = new HttpListener();
        private readonly bool cloud;
        internal Store Data;
        internal bool Verbose;

        /// <summary>
        /// A server on 127.0.0.1:port (0 = a free port) with a fresh copy of the seed data; Cloud
        /// deployment when cloud is set, Server otherwise.
        /// </summary>
        public Server(int port = 8089, bool cloud = false)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            this.cloud = cloud;
            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
            Data = new Store(Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "seed.json"), cloud, BaseUrl);
            JiraRoutes();
            AddOnRoutes();
        }

        /// <summary>
        /// The address the server answers on, without a trailing slash.
        /// </summary>
        public string BaseUrl { get; }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(context));
                    }
                    catch (Exception)
                    {
                        // The listener was stopped (under Mono, IsListening stays true after Close).
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            int at = Array.IndexOf(args, "--port");
            var server = new Server(at >= 0 ? int.Parse(args[at + 1]) : 8089, args.Contains("--cloud")) { Verbose = true };
            server.Start();
            Console.WriteLine("Stand-in JIRA (" + (args.Contains("--cloud") ? "Cloud" : "Server") + ") listening on " + server.BaseUrl + "; users " + string.Join(", ", server.Data.List("users").Select(u => u["name"] + "/" + u["password"])));
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
        }

        /// <summary>
        /// Adds a route; {name} in the path matches one segment. only = "server" or "cloud" limits it
        /// to that deployment.
        /// </summary>
        private void On(string method, string path, Func<Request, Reply> handle, string only = null, bool anonymous = false)
        {
            var pattern = "^" + Regex.Replace(Regex.Escape(path), @"\\\{(\w+)}", "(?<$1>[^/]+)") + "$";
            routes.Add((method, new Regex(pattern), only, anonymous, handle));
        }

        /// <summary>
        /// Decodes the %XX escapes of a raw value and leaves any other % as it is (the add-ins send
        /// values unencoded, like "username=%").
        /// </summary>
        private static string Decode(string raw)
        {
            return Regex.Replace(raw, "(%[0-9A-Fa-f]{2})+", m => Uri.UnescapeDataString(m.Value));
        }

        private void Handle(HttpListenerContext context)
        {
            Reply reply;
            string raw = context.Request.RawUrl;
            try
            {
                var request = new Request { Method = context.Request.HttpMethod };
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request.Body = reader.ReadToEnd();
                }
                int q = raw.IndexOf('?');
                string path = q < 0 ? raw : raw.Substring(0, q);
                path = path.Length > 1 ? path.TrimEnd('/') : path;
                // A '+' in a query value stays a plus here, since only %XX escapes are decoded,
                // while JIRA, like other servlet servers, reads '+' in a query string as a space.
                foreach (var pair in (q < 0 ? "" : raw.Substring(q + 1)).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    request.Args[Decode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
                }
                var route = routes.Select(r => (r, m: r.Path.Match(path))).FirstOrDefault(x => x.m.Success && x.r.Method == request.Method && (x.r.Only == null || (x.r.Only == "cloud") == cloud));
                if (route.r.Handle == null)
                {
                    // A known path requested with another method also ends here as 404, whereas
                    // JIRA answers such a request with 405 Method Not Allowed.
                    throw new Fail(404, "null for uri: " + BaseUrl + raw);
                }
                foreach (var name in route.r.Path.GetGroupNames().Where(n => !char.IsDigit(n[0])))
                {
                    request.Args[name] = Decode(route.m.Groups[name].Value);
                }
                request.User = Authenticate(context.Request.Headers["Authorization"]);
                if (request.User == null && !route.r.Anonymous)
                {
                    throw new Fail(401, "You are not authenticated. Authentication required to perform this operation.");
                }
                lock (Data)
                {
                    reply = route.r.Handle(request);
                }
            }
            catch (Fail f)
            {
                reply = Error(f.Status, f.Text, f.Errors);
            }
            catch (Exception e)
            {
                reply = Error(e is JsonException || e is FormatException || e is InvalidCastException ? 400 : 500, e.Message, null);
            }
            if (Verbose)
            {
                Console.WriteLine(context.Request.HttpMethod + " " + raw + " -> " + reply.Status);
            }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(reply.Body);
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.Type;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        /// <summary>
        /// The user of a Basic Authorization header; null without credentials; 401 for wrong ones.
        /// </summary>
        private JObject Authenticate(string header)
        {
            string encoded = header != null && header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase) ? header.Substring(6).Trim() : "";
            if (encoded.Length == 0)
            {
                return null;
            }
            string text;
            try
            {
                text = Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
            }
            catch (FormatException)
            {
                text = "";
            }
            int colon = text.IndexOf(':');
            var user = colon < 0 ? null : Store.Find(Data.List("users"), text.Substring(0, colon), "name");
            if (user == null || (string)user["password"] != text.Substring(colon + 1))
            {
                throw new Fail(401, "Client must be authenticated to access this resource.");
            }
            return user;
        }

        internal static Reply Json(object body, int status = 200)
        {
            return new Reply { Status = status, Body = JsonConvert.SerializeObject(body) };
        }

        internal static Reply Text(object text)
        {
            return new Reply { Body = text?.ToString() ?? "", Type = "text/plain;charset=UTF-8" };
        }

        internal static Reply NoContent()
        {
            return new Reply { Status = 204 };
        }

        internal static Reply Error(int status, string message, JObject errors)
        {
            return Json(ErrorBody(message, errors), status);
        }

        /// <summary>
        /// JIRA's error shape: the messages and the field errors.
        /// </summary>
        private static JObject ErrorBody(string message, JObject errors)
        {
            return new JObject { ["errorMessages"] = message == null ? new JArray() : new JArray(message), ["errors"] = errors ?? new JObject() };
        }

        /// <summary>
        /// One page of a list, as startAt and maxResults ask.
        /// </summary>
        private static List<T> Page<T>(IEnumerable<T> all, Request r, int size)
        {
            return all.Skip(r.Int("startAt", 0)).Take(r.Int("maxResults", size)).ToList();
        }

        private static bool Matches(JObject user, string query)
        {
            return new[] { "name", "displayName", "emailAddress" }.Any(p => ((string)user[p]).IndexOf(query ?? "", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private JObject RenderFilter(JObject f, JObject user)
        {
            return new JObject
            {
                ["self"] = Data.Self("filter/" + f["id"]),
                ["id"] = f["id"],
                ["name"] = f["name"],
                ["description"] = f["description"],
                ["owner"] = Data.RenderUser((string)f["owner"]),
                ["jql"] = f["jql"],
                ["viewUrl"] = BaseUrl + "/issues/?filter=" + f["id"],
                ["searchUrl"] = Data.Self("search?jql=" + Uri.EscapeDataString((string)f["jql"])),
                ["favourite"] = IsFavourite(f, user)
            };
        }

        private static bool IsFavourite(JToken filter, JObject user)
        {
            return filter["favouriteOf"].Any(u => (string)u == (string)user["name"]);
        }

        internal IEnumerable<JObject> VisibleFilters(JObject user)
        {
            return Data.List("filters").Cast<JObject>().Where(f => (bool)f["shared"] || (string)f["owner"] == (string)user["name"] || IsFavourite(f, user));
        }

        /// <summary>
        /// What a create answers for a new issue.
        /// </summary>
        private JObject Created(Issue i)
        {
            return new JObject { ["id"] = i.Id, ["key"] = i.Key, ["self"] = Data.Self("issue/" + i.Id) };
        }

        private JObject Board(Request r)
        {
            return Store.Find(Data.List("boards"), r["id"], "id") ?? throw new Fail(404, "Board does not exist or you do not have permission to see it.");
        }

        /// <summary>
        /// The standard JIRA REST, agile and wiki requests.
        /// </summary>
        private void JiraRoutes()
        {
            // buildNumber is a fixed number here for both deployments, where JIRA reports the
            // build it runs.
            On("GET", "/rest/api/2/serverInfo", r => Json(new JObject
            {
                ["baseUrl"] = BaseUrl,
                ["version"] = cloud ? Data.Seed["cloudVersion"] : Data.Seed["version"],
                ["versionNumbers"] = new JArray(((string)Data.Seed[cloud ? "cloudVersion" : "version"]).Split('-')[0].Split('.').Select(int.Parse)),
                ["deploymentType"] = cloud ? "Cloud" : "Server",
                ["buildNumber"] = 820010,
                ["serverTime"] = Store.Now(),
                ["serverTitle"] = Data.Seed["serverTitle"]
            }), anonymous: true);
            On("GET", "/rest/api/2/myself", r =>
            {
                var me = Data.RenderUser((string)r.User["name"]);
                me["locale"] = r.User["locale"];
                return Json(me);
            });
            On("GET", "/rest/api/2/user", r => Json(Data.RenderUser(r["username"] ?? r["accountId"]) is JObject u
                ? new JObject(u.Properties()) { ["fullname"] = u["displayName"] } : throw new Fail(404, "The user named '" + r["username"] + "' does not exist")));
            On("GET", "/rest/api/2/user/search", r => Json(Page(Data.List("users").Cast<JObject>().Where(u => Matches(u, r["username"])), r, 50).Select(u => Data.RenderUser((string)u["name"]))));
            On("GET", "/rest/api/3/users/search", r => Json(Page(Data.List("users").Cast<JObject>(), r, 50).Select(u => Data.RenderUser((string)u["name"]))), only: "cloud");
            On("GET", "/rest/api/2/user/picker", r =>
            {
                var found = Data.List("users").Cast<JObject>().Where(u => Matches(u, r["query"])).ToList();
                var shown = found.Take(r.Int("maxResults", 50)).ToList();
                return Json(new JObject
                {
                    ["users"] = new JArray(shown.Select(u => new JObject { ["name"] = u["name"], ["key"] = u["name"], ["displayName"] = u["displayName"], ["html"] = u["displayName"] + " - " + u["emailAddress"] + " (" + u["name"] + ")" })),
                    ["total"] = found.Count,
                    ["header"] = "Showing " + shown.Count + " of " + found.Count + " matching users"
                });
            });
            On("GET", "/rest/api/2/user/assignable/search", r =>
            {
                var project = r["project"] != null ? Data.GetProject(r["project"]) : r["issueKey"] != null ? Data.ProjectOf(Data.Get(r["issueKey"])) : throw new Fail(400, "The project or issueKey parameter is required.");
                var users = project["members"].Select(m => Data.User((string)m)).Where(u => r["username"] == null || Matches(u, r["username"]));
                return Json(Page(users, r, 50).Select(u => Data.RenderUser((string)u["name"])));
            });
            On("GET", "/rest/api/2/mypermissions", r =>
            {
                if (string.IsNullOrEmpty(r["permissions"]))
                {
                    throw new Fail(400, "The permissions parameter is required.");
                }
                var project = r["projectKey"] != null ? Data.GetProject(r["projectKey"]) : r["issueKey"] != null ? Data.ProjectOf(Data.Get(r["issueKey"])) : null;
                var granted = new JObject();
                foreach (var key in r["permissions"].Split(','))
                {
                    bool member = project == null || Data.IsMember(project, (string)r.User["name"]) || key == "BROWSE_PROJECTS";
                    granted[key] = new JObject { ["key"] = key, ["name"] = key.Replace('_', ' '), ["type"] = "PROJECT", ["havePermission"] = member && Data.Has(r.User, key) };
                }
                return Json(new JObject { ["permissions"] = granted });
            });
            // navigable and searchable are true for every field here, and clauseNames holds a
            // single name. JIRA sets those flags per field and also lists a custom field's name
            // among its clause names.
            On("GET", "/rest/api/2/field", r => Json(Data.List("fields").Cast<JObject>().Select(f => new JObject
            {
                ["id"] = f["id"],
                ["name"] = f["name"],
                ["custom"] = f["schema"]["custom"] != null,
                ["orderable"] = f["screens"] != null,
                ["navigable"] = true,
                ["searchable"] = true,
                ["clauseNames"] = new JArray(f["schema"]["customId"] != null ? "cf[" + f["schema"]["customId"] + "]" : (string)f["id"]),
                ["schema"] = f["schema"]
            })));
            On("GET", "/rest/api/2/issue/createmeta", r =>
            {
                var keys = (r["projectKeys"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                bool expand = (r["expand"] ?? "").Contains("projects.issuetypes.fields");
                var projects = Data.List("projects").Cast<JObject>().Where(p => keys.Length == 0 || keys.Any(k => string.Equals(k, (string)p["key"], StringComparison.OrdinalIgnoreCase)));
                return Json(new JObject
                {
                    ["expand"] = "projects",
                    ["projects"] = new JArray(projects.Select(p =>
                    {
                        var o = Data.RenderProject(p);
                        o.Remove("projectTypeKey");
                        o["issuetypes"] = new JArray(Data.Values("issuetype", p).Select(t =>
                        {
                            var it = Data.Ref("issuetype", t);
                            if (expand)
                            {
                                it["fields"] = new JObject(Data.ScreenFields(p, t, true).Select(f => new JProperty((string)f["id"], Data.Meta(f, p, t, true))));
                            }
                            return it;
                        }));
                        return o;
                    }))
                });
            });
            On("GET", "/rest/api/2/priority", r => Json(Data.List("priorities").Cast<JObject>().Select(p => Data.Ref("priority", p))));
            On("GET", "/rest/api/2/resolution", r => Json(Data.List("resolutions").Cast<JObject>().Select(p => Data.Ref("resolution", p))));
            On("GET", "/rest/api/2/status", r => Json(Data.List("statuses").Cast<JObject>().Select(p => Data.Ref("status", p))));
            On("GET", "/rest/api/2/project/{key}", r =>
            {
                var p = Data.GetProject(r["key"]);
                var o = Data.RenderProject(p);
                o["description"] = p["description"];
                o["lead"] = Data.RenderUser((string)p["lead"]);
                o["url"] = BaseUrl + "/browse/" + p["key"];
                o["components"] = new JArray(Data.Values("components", p).Select(c => Data.Ref("component", c)));
                o["versions"] = new JArray(Data.Values("versions", p).Select(c => Data.Ref("version", c)));
                o["issueTypes"] = new JArray(Data.Values("issuetype", p).Select(t => Data.Ref("issuetype", t)));
                // assigneeType is always UNASSIGNED here, whereas JIRA reports the project's own
                // default-assignee setting.
                o["assigneeType"] = "UNASSIGNED";
                return Json(o);
            });
            On("GET", "/rest/api/2/project/{key}/statuses", r =>
            {
                var p = Data.GetProject(r["key"]);
                var statuses = new JArray(Data.List("statuses").Cast<JObject>().Select(s => Data.Ref("status", s)));
                // Every issue type gets the full status list here, while JIRA lists only the
                // statuses of the workflow each issue type uses.
                return Json(Data.Values("issuetype", p).Select(t => new JObject(Data.Ref("issuetype", t).Properties()) { ["statuses"] = statuses }));
            });
            On("GET", "/rest/api/2/project/{key}/versions", r =>
            {
                var p = Data.GetProject(r["key"]);
                return Json(Data.Values("versions", p).Select(v => new JObject(Data.Ref("version", v).Properties()) { ["projectId"] = p["id"] }));
            });
            On("GET", "/rest/api/2/project/{key}/components", r =>
            {
                var p = Data.GetProject(r["key"]);
                return Json(Data.Values("components", p).Select(c => new JObject(Data.Ref("component", c).Properties()) { ["project"] = p["key"] }));
            });
            On("POST", "/rest/api/2/search", r =>
            {
                var body = r.Json;
                var hits = Jql.Search(Data, r.User, (string)body["jql"]);
                int startAt = (int?)body["startAt"] ?? 0, max = Math.Min((int?)body["maxResults"] ?? 50, 1000);
                var wanted = body["fields"] is JArray f && !f.Any(x => (string)x == "*all" || (string)x == "*navigable") ? f.Select(x => (string)x).ToList() : null;
                string expand = body["expand"] is JArray e ? string.Join(",", e) : (string)body["expand"];
                return Json(new JObject
                {
                    ["expand"] = "schema,names",
                    ["startAt"] = startAt,
                    ["maxResults"] = max,
                    ["total"] = hits.Count,
                    ["issues"] = new JArray(hits.Skip(startAt).Take(max).Select(i => Data.RenderIssue(i, wanted, expand)))
                });
            });
            On("POST", "/rest/api/2/issue/bulk", r =>
            {
                var issues = new JArray();
                var errors = new JArray();
                int n = 0;
                foreach (var update in r.Json["issueUpdates"] ?? throw new Fail(400, "Issue updates are required."))
                {
                    try
                    {
                        var i = Data.Create(update["fields"] as JObject ?? new JObject(), r.User);
                        issues.Add(Created(i));
                    }
                    catch (Fail f)
                    {
                        errors.Add(new JObject { ["status"] = f.Status, ["elementErrors"] = ErrorBody(f.Text, f.Errors), ["failedElementNumber"] = n });
                    }
                    n++;
                }
                return Json(new JObject { ["issues"] = issues, ["errors"] = errors }, issues.Count > 0 || n == 0 ? 201 : 400);
            });
            On("POST", "/rest/api/2/issue", r =>
            {
                var i = Data.Create(r.Json["fields"] as JObject ?? throw new Fail(400, "The fields of the issue are required."), r.User);
                return Json(Created(i), 201);
            });
            On("GET", "/rest/api/2/issue/{key}", r => Json(Data.RenderIssue(Data.Get(r["key"]), r["fields"] == null || r["fields"].Contains("*all") ? null : r["fields"].Split(','), r["expand"])));
            On("PUT", "/rest/api/2/issue/{key}", r =>
            {
                Data.Apply(Data.Get(r["key"]), r.Json["fields"] as JObject ?? new JObject(), false, r.User);
                return NoContent();
            });
            On("DELETE", "/rest/api/2/issue/{key}", r =>
            {
                Data.Delete(Data.Get(r["key"]), r["deleteSubtasks"] == "true");
                return NoContent();
            });
            On("GET", "/rest/api/2/issue/{key}/worklog", r =>
            {
                var i = Data.Get(r["key"]);
                return Json(new JObject { ["startAt"] = 0, ["maxResults"] = i.Worklogs.Count, ["total"] = i.Worklogs.Count, ["worklogs"] = new JArray(i.Worklogs.Select(w => Data.RenderWorklog(i, w))) });
            });
            On("POST", "/rest/api/2/issue/{key}/worklog", r =>
            {
                var i = Data.Get(r["key"]);
                var body = r.Json;
                long seconds = (long?)body["timeSpentSeconds"] ?? Data.Secs((string)body["timeSpent"], "timeLogged") ?? 0;
                string adjust = r["adjustEstimate"] ?? "auto";
                long? by = adjust == "new" ? Data.Secs(r["newEstimate"], "newEstimate") : adjust == "manual" ? Data.Secs(r["reduceBy"], "reduceBy") : null;
                if (adjust == "new" && by == null || adjust == "manual" && by == null)
                {
                    throw Fail.Field(adjust == "new" ? "newEstimate" : "reduceBy", "A value is required when adjustEstimate is " + adjust + ".");
                }
                return Json(Data.RenderWorklog(i, Data.AddWorklog(i, (string)r.User["name"], (string)body["started"], seconds, (string)body["comment"], adjust, by)), 201);
            });
            On("GET", "/rest/api/2/issue/{key}/comment", r =>
            {
                var i = Data.Get(r["key"]);
                // All comments come back in one page here, whatever startAt and maxResults ask,
                // while JIRA pages them as asked.
                return Json(new JObject { ["startAt"] = 0, ["maxResults"] = i.Comments.Count, ["total"] = i.Comments.Count, ["comments"] = new JArray(i.Comments.Select(c => Data.RenderComment(i, c))) });
            });
            On("POST", "/rest/api/2/issue/{key}/comment", r =>
            {
                var i = Data.Get(r["key"]);
                string body = (string)r.Json["body"];
                return string.IsNullOrWhiteSpace(body) ? throw Fail.Field("comment", "Comment body can not be empty!") : Json(Data.RenderComment(i, Data.AddComment(i, r.User, body)), 201);
            });
            On("GET", "/rest/api/2/issue/{key}/transitions", r => Json(new JObject
            {
                ["expand"] = "transitions",
                ["transitions"] = Data.Transitions(Data.Get(r["key"]), (r["expand"] ?? "").Contains("transitions.fields"), r["transitionId"])
            }));
            On("POST", "/rest/api/2/issue/{key}/transitions", r =>
            {
                Data.DoTransition(Data.Get(r["key"]), (JObject)r.Json, r.User);
                return NoContent();
            });
            On("GET", "/rest/api/2/filter/favourite", r => Json(Data.List("filters").Cast<JObject>().Where(f => IsFavourite(f, r.User)).Select(f => RenderFilter(f, r.User))));
            On("GET", "/rest/api/2/filter/{id}", r => Json(RenderFilter(Store.Find(VisibleFilters(r.User), r["id"], "id")
                ?? throw new Fail(400, "The selected filter is not available to you, perhaps it has been deleted or had its permissions changed."), r.User)));
            On("GET", "/rest/gadget/1.0/pickers/filters", r => Json(new JObject
            {
                ["filters"] = new JArray(VisibleFilters(r.User).Where(f => r["query"] == null || ((string)f["name"]).IndexOf(r["query"], StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(f => new JObject { ["id"] = f["id"], ["name"] = f["name"], ["description"] = f["description"] }))
            }));
            // startAt and maxResults are ignored, so every board comes back in one page with fixed
            // paging values, while JIRA's agile API pages the boards as asked.
            On("GET", "/rest/agile/1.0/board", r =>
            {
                var boards = Data.List("boards").Cast<JObject>().ToList();
                return Json(new JObject
                {
                    ["maxResults"] = 50,
                    ["startAt"] = 0,
                    ["total"] = boards.Count,
                    ["isLast"] = true,
                    ["values"] = new JArray(boards.Select(b => new JObject { ["id"] = b["id"], ["self"] = BaseUrl + "/rest/agile/1.0/board/" + b["id"], ["name"] = b["name"], ["type"] = b["type"] }))
                });
            });
            On("GET", "/rest/agile/1.0/board/{id}/project", r =>
            {
                var projects = Board(r)["projects"].Select(p => Data.RenderProject(Data.Project((string)p))).ToList();
                return Json(new JObject { ["maxResults"] = 50, ["startAt"] = 0, ["total"] = projects.Count, ["isLast"] = true, ["values"] = new JArray(projects) });
            });
            On("GET", "/rest/agile/1.0/board/{id}/sprint", r =>
            {
                var board = Board(r);
                if ((string)board["type"] != "scrum")
                {
                    throw new Fail(400, "The board does not support sprints");
                }
                var states = (r["state"] ?? "active,future,closed").Split(',');
                var sprints = Data.List("sprints").Cast<JObject>().Where(s => (int)s["board"] == (int)board["id"] && states.Contains((string)s["state"])).Select(s => new JObject
                {
                    ["id"] = s["id"],
                    ["self"] = BaseUrl + "/rest/agile/1.0/sprint/" + s["id"],
                    ["state"] = s["state"],
                    ["name"] = s["name"],
                    ["startDate"] = s["startDate"],
                    ["endDate"] = s["endDate"],
                    ["originBoardId"] = s["board"]
                }).ToList();
                // Sprints likewise come back in one page with fixed paging values and no total,
                // whatever startAt and maxResults ask, while JIRA pages them.
                return Json(new JObject { ["maxResults"] = 50, ["startAt"] = 0, ["isLast"] = true, ["values"] = new JArray(sprints) });
            });
            On("PUT", "/rest/greenhopper/1.0/sprint/rank", r =>
            {
                var body = r.Json;
                var field = Data.List("fields").Cast<JObject>().First(f => Store.Kind(f) == "sprint");
                var issues = (body["issues"] ?? new JArray()).Select(k => Data.Issue((string)k) ?? throw new Fail(400, "Issue '" + k + "' does not exist.")).ToList();
                foreach (var i in issues)
                {
                    var kept = new JArray(Data.ClosedSprints(i, (string)field["id"]));
                    i[(string)field["id"]] = (bool?)body["addToBacklog"] != true ? Data.Resolve(field, body["sprintId"], Data.ProjectOf(i), i) : kept.Count > 0 ? kept : null;
                    i["updated"] = Store.Now();
                }
                return NoContent();
            });
            On("GET", "/wiki/rest/api/content", r =>
            {
                string expand = r["expand"] ?? "";
                var pages = Data.List("wiki").Cast<JObject>().Where(p => (r["spaceKey"] == null || (string)p["spaceKey"] == r["spaceKey"]) && (r["id"] == null || (string)p["id"] == r["id"])).Take(r.Int("limit", 25)).Select(p =>
                {
                    var page = new JObject { ["id"] = p["id"], ["type"] = "page", ["status"] = "current", ["title"] = p["title"], ["_links"] = new JObject { ["webui"] = p["webui"], ["self"] = BaseUrl + "/wiki/rest/api/content/" + p["id"] } };
                    if (expand.Contains("children.attachment"))
                    {
                        var attachments = p["attachments"].Select(a => new JObject { ["id"] = a["id"], ["type"] = "attachment", ["title"] = a["title"] }).ToList();
                        if (expand.Contains("children.attachment.history"))
                        {
                            attachments.ForEach(a => a["history"] = new JObject { ["latest"] = true, ["createdDate"] = p["attachments"].First(x => (string)x["id"] == (string)a["id"])["createdDate"] });
                        }
                        page["children"] = new JObject { ["attachment"] = new JObject { ["results"] = new JArray(attachments), ["size"] = attachments.Count } };
                    }
                    return page;
                }).ToList();
                // start is always 0 here and the start argument is ignored, unlike Confluence,
                // which pages content from start.
                return Json(new JObject { ["results"] = new JArray(pages), ["start"] = 0, ["limit"] = r.Int("limit", 25), ["size"] = pages.Count, ["_links"] = new JObject { ["base"] = BaseUrl + "/wiki", ["context"] = "/wiki" } });
            }, anonymous: true);
        }
    }
}
