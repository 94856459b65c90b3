// Stand-in for a JIRA server and its add-ons (the Excel add-ins' server side): the in-memory data, seeded
// from seed.json, and the field rules that read and change it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JiraServer
{
    /// <summary>
    /// An error answer: HTTP status, a message for errorMessages and field errors for errors.
    /// </summary>
    internal class Fail : Exception
    {
        public readonly int Status;
        public readonly string Text;
        public readonly JObject Errors;

        public Fail(int status, string message, JObject errors = null) : base(message ?? "Field errors")
        {
            Status = status;
            Text = message;
            Errors = errors ?? new JObject();
        }

        public static Fail Field(string field, string message)
        {
            return new Fail(400, null, new JObject { [field] = message });
        }
    }

    /// <summary>
    /// One issue: field values by field id in their stored form (ids, user names, issue keys, seconds,
    /// ISO dates), and its worklogs, comments and attachments.
    /// </summary>
    internal class Issue
    {
        public string Id;
        public string Key;
        public string Project;
        public Dictionary<string, JToken> F = new Dictionary<string, JToken>();
        public List<JObject> Worklogs = new List<JObject>();
        public List<JObject> Comments = new List<JObject>();
        public List<JObject> Attachments = new List<JObject>();

        public JToken this[string field]
        {
            get { return F.TryGetValue(field, out var v) ? v : null; }
            set { F[field] = value is JValue v && v.Value == null ? null : value; }
        }

        public string S(string field)
        {
            return (string)this[field];
        }

        public long Secs(string field)
        {
            return this[field] == null ? 0 : (long)this[field];
        }
    }

    /// <summary>
    /// The server's data and the rules the requests share.
    /// </summary>
    internal class Store
    {
        public const string IsoFormat = "yyyy-MM-dd'T'HH:mm:ss.fff+0000";
        private static readonly string[] ReadOnlyFields = { "status", "created", "updated", "resolutiondate", "attachment", "resolution" };

        public readonly JObject Seed;
        public readonly List<Issue> Issues = new List<Issue>();
        public readonly bool Cloud;
        public readonly string BaseUrl;
        private readonly Dictionary<string, int> keyCounters = new Dictionary<string, int>();
        private int nextId = 10000;

        public Store(string seedPath, bool cloud, string baseUrl)
        {
            Seed = (JObject)Parse(File.ReadAllText(seedPath));
            Cloud = cloud;
            BaseUrl = baseUrl;
            foreach (JObject s in Seed["issues"])
            {
                Load(s);
            }
        }

        /// <summary>
        /// Parses JSON keeping date-like strings as strings.
        /// </summary>
        public static JToken Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return JToken.ReadFrom(reader);
            }
        }

        public static string Now()
        {
            return DateTime.UtcNow.ToString(IsoFormat, CultureInfo.InvariantCulture);
        }

        public JArray List(string name)
        {
            return (JArray)Seed[name];
        }

        public static JObject Find(IEnumerable<JToken> list, string value, params string[] props)
        {
            return value == null ? null : list.OfType<JObject>().FirstOrDefault(o => props.Any(p => o[p] is JValue v && string.Equals(v.ToString(), value, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Finds the entry a REST value names: a plain string, or an object with id, key, accountId,
        /// name or value.
        /// </summary>
        public static JObject Pick(IEnumerable<JToken> list, JToken v)
        {
            return Find(list, Name(v), "id", "name", "value", "key", "accountId");
        }

        public static string Name(JToken v)
        {
            if (v is JObject o)
            {
                return new[] { "id", "key", "accountId", "name", "value" }.Select(p => o[p] as JValue).Where(x => x != null && x.Type != JTokenType.Null).Select(x => x.ToString()).FirstOrDefault() ?? "";
            }
            return v is JValue ? v.ToString() : "";
        }

        public string Self(string path)
        {
            return BaseUrl + "/rest/api/2/" + path;
        }

        public JObject User(string name)
        {
            return Find(List("users"), name, "name", "accountId");
        }

        public JObject Project(string keyOrId)
        {
            return Find(List("projects"), keyOrId, "key", "id");
        }

        public JObject ProjectOf(Issue i)
        {
            return Project(i.Project);
        }

        public JObject Field(string id)
        {
            return Find(List("fields"), id, "id");
        }

        /// <summary>
        /// The field a column of the older add-in's sheet names: by field id, else by field name.
        /// </summary>
        public JObject FieldByColumn(string column)
        {
            return Field(column) ?? Find(List("fields"), column, "name");
        }

        public JObject Status(string id)
        {
            return Find(List("statuses"), id, "id");
        }

        public JObject TypeOf(Issue i)
        {
            return Find(List("issueTypes"), i.S("issuetype"), "id");
        }

        public bool IsSubtask(Issue i)
        {
            return (bool)TypeOf(i)["subtask"];
        }

        public Issue Issue(string keyOrId)
        {
            return Issues.FirstOrDefault(i => string.Equals(i.Key, keyOrId, StringComparison.OrdinalIgnoreCase) || i.Id == keyOrId);
        }

        public Issue Get(string keyOrId)
        {
            return Issue(keyOrId) ?? throw new Fail(404, "Issue Does Not Exist");
        }

        public JObject GetProject(string keyOrId)
        {
            return Project(keyOrId) ?? throw new Fail(404, "No project could be found with key '" + keyOrId + "'.");
        }

        public IEnumerable<Issue> Subtasks(Issue i)
        {
            return Issues.Where(s => s.S("parent") == i.Key);
        }

        public bool Has(JObject user, string permission)
        {
            return user["permissions"].Any(p => (string)p == permission);
        }

        public bool IsMember(JObject project, string user)
        {
            return project["members"].Any(m => (string)m == user);
        }

        /// <summary>
        /// The kind of a field, from its schema: string, number, date, datetime, user, users, option,
        /// options, option-with-child, labels, versions, components, sprint, epiclink, issuelink
        /// (parent), timetracking, or one of the named lists (priority, resolution, issuetype, status,
        /// securitylevel, project).
        /// </summary>
        public static string Kind(JObject field)
        {
            var schema = field["schema"];
            string type = (string)schema["type"], items = (string)schema["items"], custom = (string)schema["custom"] ?? "";
            string sub = custom.Substring(custom.IndexOf(':') + 1);
            if (sub == "gh-sprint")
            {
                return "sprint";
            }
            if (sub == "gh-epic-link")
            {
                return "epiclink";
            }
            if (type == "array")
            {
                return items == "string" ? "labels" : items + "s";
            }
            return type;
        }

        /// <summary>
        /// The seed list holding the values of a named-list kind, for the issue's project where the
        /// list is per project.
        /// </summary>
        public IEnumerable<JObject> Values(string kind, JObject project)
        {
            switch (kind)
            {
                case "priority": return List("priorities").Cast<JObject>();
                case "resolution": return List("resolutions").Cast<JObject>();
                case "status": return List("statuses").Cast<JObject>();
                case "issuetype": return project["issueTypes"].Select(t => Find(List("issueTypes"), (string)t, "id"));
                case "securitylevel": return project["securityLevels"].Select(t => Find(List("securityLevels"), (string)t, "id"));
                case "versions": return project["versions"].Cast<JObject>();
                case "components": return project["components"].Cast<JObject>();
            }
            return null;
        }

        private static string ListPath(string kind)
        {
            return kind == "versions" ? "version" : kind == "components" ? "component" : kind;
        }

        /// <summary>
        /// A seed entry as JIRA shows it: a copy with its self link.
        /// </summary>
        public JObject Ref(string path, JObject item)
        {
            var o = new JObject { ["self"] = Self(path + "/" + item["id"]) };
            foreach (var p in item.Properties().Where(p => p.Name != "from" && p.Name != "children"))
            {
                o[p.Name] = p.Value.DeepClone();
            }
            return o;
        }

        public JObject RenderUser(string name)
        {
            var u = User(name);
            if (u == null)
            {
                return null;
            }
            // The user object here always reports active as true and carries no avatarUrls, unlike
            // JIRA, where active follows the account's real state and avatarUrls is part of every
            // user. With Cloud set, it still sends name and key next to accountId, whereas JIRA
            // Cloud leaves those out of user objects.
            var o = new JObject
            {
                ["self"] = Self("user?username=" + u["name"]),
                ["key"] = u["name"],
                ["name"] = u["name"],
                ["emailAddress"] = u["emailAddress"],
                ["displayName"] = u["displayName"],
                ["active"] = true,
                ["timeZone"] = u["timeZone"]
            };
            if (Cloud)
            {
                o["accountId"] = u["accountId"];
            }
            return o;
        }

        public JObject RenderProject(JObject p)
        {
            // The projectTypeKey is fixed to "software" for every project, unlike JIRA, which
            // reports each project's own type, such as business or service_desk.
            return new JObject { ["self"] = Self("project/" + p["id"]), ["id"] = p["id"], ["key"] = p["key"], ["name"] = p["name"], ["projectTypeKey"] = "software" };
        }

        public JObject RenderOption(JObject o)
        {
            return new JObject { ["self"] = Self("customFieldOption/" + o["id"]), ["value"] = o["value"], ["id"] = o["id"] };
        }

        public JObject Sprint(int id)
        {
            return Find(List("sprints"), id.ToString(), "id");
        }

        /// <summary>
        /// The closed sprints of an issue's sprint field: they stay when the issue moves to another
        /// sprint or to the backlog.
        /// </summary>
        public IEnumerable<JToken> ClosedSprints(Issue i, string field)
        {
            return (i?[field] ?? new JArray()).Where(s => (string)Sprint((int)s)["state"] == "closed");
        }

        /// <summary>
        /// A sprint as the sprint field shows it: "Sprint@...[id=N,rapidViewId=B,state=...,name=...,...]".
        /// </summary>
        public string SprintText(int id)
        {
            var s = Sprint(id);
            // The completeDate is always written as "<null>", even for a closed sprint, unlike
            // JIRA, which fills it in once a sprint has been completed.
            return "Sprint@" + (4096 + id).ToString("x") + "[id=" + id + ",rapidViewId=" + s["board"] + ",state=" + ((string)s["state"]).ToUpperInvariant()
                + ",name=" + s["name"] + ",startDate=" + ((string)s["startDate"] ?? "<null>") + ",endDate=" + ((string)s["endDate"] ?? "<null>") + ",completeDate=<null>,sequence=" + id + "]";
        }

        public JObject RenderComment(Issue i, JObject c)
        {
            // The updateAuthor is always the comment's author and updated is never changed after
            // creation, unlike JIRA, where updateAuthor and updated follow the last edit of the
            // comment.
            return new JObject
            {
                ["self"] = Self("issue/" + i.Id + "/comment/" + c["id"]),
                ["id"] = c["id"],
                ["author"] = RenderUser((string)c["author"]),
                ["body"] = c["body"],
                ["updateAuthor"] = RenderUser((string)c["author"]),
                ["created"] = c["created"],
                ["updated"] = c["updated"]
            };
        }

        public JObject RenderWorklog(Issue i, JObject w)
        {
            return new JObject
            {
                ["self"] = Self("issue/" + i.Id + "/worklog/" + w["id"]),
                ["author"] = RenderUser((string)w["author"]),
                ["updateAuthor"] = RenderUser((string)w["author"]),
                ["comment"] = w["comment"],
                ["created"] = w["created"],
                ["updated"] = w["updated"],
                ["started"] = w["started"],
                ["timeSpent"] = Duration((long)w["timeSpentSeconds"]),
                ["timeSpentSeconds"] = w["timeSpentSeconds"],
                ["id"] = w["id"],
                ["issueId"] = i.Id
            };
        }

        /// <summary>
        /// The fields an issue shows: every field of its project, parent only on sub-tasks.
        /// </summary>
        public IEnumerable<JObject> IssueFields(Issue i)
        {
            return List("fields").Cast<JObject>().Where(f => InProject(f, i.Project) && ((string)f["id"] != "parent" || i["parent"] != null));
        }

        private static bool InProject(JObject f, string projectKey)
        {
            return f["projects"] == null || f["projects"].Any(p => (string)p == projectKey);
        }

        /// <summary>
        /// The fields of the create or edit screen of a project and issue type.
        /// </summary>
        public IEnumerable<JObject> ScreenFields(JObject project, JObject type, bool create)
        {
            return List("fields").Cast<JObject>().Where(f => ((string)f["screens"] ?? "").Contains(create ? "c" : "e")
                && InProject(f, (string)project["key"]) && (f["types"] == null || f["types"].Any(t => (string)t == (string)type["name"])));
        }

        /// <summary>
        /// A field of a create, edit or transition screen, with the values it allows.
        /// </summary>
        public JObject Meta(JObject f, JObject project, JObject type, bool create)
        {
            // Every field is offered with the single operation "set", unlike JIRA's editmeta,
            // which also lists operations such as add and remove for array fields like labels,
            // versions and components.
            var m = new JObject
            {
                ["required"] = (bool?)f["required"] ?? false,
                ["schema"] = f["schema"].DeepClone(),
                ["name"] = f["name"],
                ["key"] = f["id"],
                ["operations"] = new JArray("set")
            };
            string kind = Kind(f);
            JArray allowed = null;
            if (kind == "option" || kind == "options" || kind == "option-with-child")
            {
                allowed = new JArray(f["options"].Cast<JObject>().Select(o =>
                {
                    var r = RenderOption(o);
                    if (o["children"] != null)
                    {
                        r["children"] = new JArray(o["children"].Cast<JObject>().Select(RenderOption));
                    }
                    return r;
                }));
            }
            else if (kind == "issuetype")
            {
                allowed = new JArray(Values(kind, project).Where(t => create ? t == type : (bool)t["subtask"] == (bool)type["subtask"]).Select(t => Ref("issuetype", t)));
            }
            else if (kind == "project")
            {
                allowed = new JArray(RenderProject(project));
            }
            else if (Values(kind, project) != null)
            {
                allowed = new JArray(Values(kind, project).Select(v => Ref(ListPath(kind), v)));
            }
            if (allowed != null)
            {
                m["allowedValues"] = allowed;
            }
            return m;
        }

        /// <summary>
        /// The JSON value of one field of an issue.
        /// </summary>
        public JToken Render(Issue i, JObject field)
        {
            string id = (string)field["id"];
            switch (id)
            {
                case "project":
                    return RenderProject(ProjectOf(i));
                case "timetracking":
                    return TimeTracking(i);
                case "comment":
                    return new JObject { ["comments"] = new JArray(i.Comments.Select(c => RenderComment(i, c))), ["maxResults"] = i.Comments.Count, ["total"] = i.Comments.Count, ["startAt"] = 0 };
                case "attachment":
                    return new JArray(i.Attachments.Select(a => new JObject
                    {
                        ["self"] = Self("attachment/" + a["id"]),
                        ["id"] = a["id"],
                        ["filename"] = a["filename"],
                        ["author"] = RenderUser((string)a["author"]),
                        ["created"] = a["created"],
                        ["size"] = a["size"],
                        ["mimeType"] = a["mimeType"],
                        ["content"] = BaseUrl + "/secure/attachment/" + a["id"] + "/" + a["filename"]
                    }));
            }
            JToken v = i[id];
            if (v == null)
            {
                return (string)field["schema"]["type"] == "array" && field["schema"]["system"] != null ? new JArray() : JValue.CreateNull();
            }
            string kind = Kind(field);
            switch (kind)
            {
                case "user":
                    return RenderUser((string)v);
                case "users":
                    return new JArray(v.Select(u => RenderUser((string)u)));
                case "option":
                    return RenderOption(Find(field["options"], (string)v, "id"));
                case "options":
                    return new JArray(v.Select(o => RenderOption(Find(field["options"], (string)o, "id"))));
                case "option-with-child":
                    var parent = Find(field["options"], (string)v[0], "id");
                    var r = RenderOption(parent);
                    if (v.Count() > 1)
                    {
                        r["child"] = RenderOption(Find(parent["children"], (string)v[1], "id"));
                    }
                    return r;
                case "sprint":
                    return new JArray(v.Select(s => SprintText((int)s)));
                case "issuelink":
                    var p = Get((string)v);
                    return new JObject
                    {
                        ["id"] = p.Id,
                        ["key"] = p.Key,
                        ["self"] = Self("issue/" + p.Id),
                        ["fields"] = new JObject
                        {
                            ["summary"] = p.S("summary"),
                            ["status"] = Ref("status", Status(p.S("status"))),
                            ["priority"] = Render(p, Field("priority")),
                            ["issuetype"] = Ref("issuetype", TypeOf(p))
                        }
                    };
            }
            var list = Values(kind, ProjectOf(i));
            if (list != null)
            {
                return v is JArray ? (JToken)new JArray(v.Select(x => Ref(ListPath(kind), Find(list, (string)x, "id")))) : Ref(ListPath(kind), Find(list, (string)v, "id"));
            }
            return v.DeepClone();
        }

        public JObject TimeTracking(Issue i)
        {
            var o = new JObject();
            foreach (var (name, field) in new[] { ("originalEstimate", "timeoriginalestimate"), ("remainingEstimate", "timeestimate"), ("timeSpent", "timespent") })
            {
                if (i[field] != null)
                {
                    o[name] = Duration(i.Secs(field));
                    o[name + "Seconds"] = i.Secs(field);
                }
            }
            return o;
        }

        /// <summary>
        /// An issue as GET issue and search show it; fields limited to the wanted ones (all when null),
        /// with editmeta and transitions when expanded.
        /// </summary>
        public JObject RenderIssue(Issue i, ICollection<string> wanted, string expand)
        {
            var fields = new JObject();
            foreach (var f in IssueFields(i).Where(f => wanted == null || wanted.Contains((string)f["id"])))
            {
                fields[(string)f["id"]] = Render(i, f);
            }
            // The expand list names renderedFields, names, schema and changelog, but only editmeta
            // and transitions are acted on below. JIRA adds those other sections to the answer
            // when they are requested.
            var o = new JObject { ["expand"] = "renderedFields,names,schema,operations,editmeta,changelog,versionedRepresentations", ["id"] = i.Id, ["self"] = Self("issue/" + i.Id), ["key"] = i.Key, ["fields"] = fields };
            expand = expand ?? "";
            if (expand.Contains("editmeta"))
            {
                JObject project = ProjectOf(i), type = TypeOf(i);
                o["editmeta"] = new JObject { ["fields"] = new JObject(ScreenFields(project, type, false).Select(f => new JProperty((string)f["id"], Meta(f, project, type, false)))) };
            }
            if (expand.Contains("transitions"))
            {
                o["transitions"] = Transitions(i, expand.Contains("transitions.fields"), null);
            }
            return o;
        }

        /// <summary>
        /// The workflow transitions open from the issue's status.
        /// </summary>
        public JArray Transitions(Issue i, bool withFields, string onlyId)
        {
            return new JArray(List("transitions").Cast<JObject>().Where(t => t["from"].Any(s => (string)s == i.S("status")) && (onlyId == null || (string)t["id"] == onlyId)).Select(t =>
            {
                var o = new JObject { ["id"] = t["id"], ["name"] = t["name"], ["to"] = Ref("status", Status((string)t["to"])), ["hasScreen"] = t["fields"] != null };
                if (withFields)
                {
                    o["fields"] = new JObject((t["fields"] ?? new JArray()).Select(f => new JProperty((string)f, Meta(Field((string)f), ProjectOf(i), TypeOf(i), false))));
                }
                return o;
            }));
        }

        /// <summary>
        /// Turns a REST value of a field into its stored form, checking it against the data.
        /// </summary>
        public JToken Resolve(JObject field, JToken v, JObject project, Issue issue)
        {
            string id = (string)field["id"], kind = Kind(field);
            if (v == null || v.Type == JTokenType.Null)
            {
                return JValue.CreateNull();
            }
            switch (kind)
            {
                case "string":
                    return v is JValue ? v.ToString() : throw Fail.Field(id, "Operation value must be a string");
                case "number":
                    return v.Type == JTokenType.Integer || v.Type == JTokenType.Float ? (double)v
                        : double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : throw Fail.Field(id, "Operation value must be a number");
                case "date":
                    return DateTime.TryParseExact(v.ToString().Split('T')[0], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
                        ? d.ToString("yyyy-MM-dd") : throw Fail.Field(id, "Error parsing date string: " + v);
                case "datetime":
                    return IsoDate(v.ToString()) ?? throw Fail.Field(id, "Error parsing time: " + v);
                case "user":
                    return ResolveUser(id, v, project);
                case "users":
                    return new JArray(Items(v).Select(u => ResolveUser(id, u, project)));
                case "option":
                    return (string)(Pick(field["options"], v) ?? throw Fail.Field(id, "Option value '" + Name(v) + "' is not valid"))["id"];
                case "options":
                    return new JArray(Items(v).Select(o => (string)(Pick(field["options"], o) ?? throw Fail.Field(id, "Option value '" + Name(o) + "' is not valid"))["id"]));
                case "option-with-child":
                    var parent = Pick(field["options"], v) ?? throw Fail.Field(id, "Option value '" + Name(v) + "' is not valid");
                    var childRef = v["cascade"] ?? v["child"];
                    if (childRef == null)
                    {
                        return new JArray((string)parent["id"]);
                    }
                    var child = Pick(parent["children"] ?? new JArray(), childRef) ?? throw Fail.Field(id, "Option value '" + Name(childRef) + "' is not a child of '" + parent["value"] + "'");
                    return new JArray((string)parent["id"], (string)child["id"]);
                case "labels":
                    var labels = v is JArray ? v.Select(x => x.ToString()).ToList() : Regex.Split(v.ToString(), @"[\s,]+").Where(x => x.Length > 0).ToList();
                    var bad = labels.FirstOrDefault(x => Regex.IsMatch(x, @"\s") || x.Length == 0);
                    return bad == null ? new JArray(labels) : throw Fail.Field(id, "The label '" + bad + "' contains spaces which is invalid.");
                case "sprint":
                    if (v is JArray)
                    {
                        return v.DeepClone();
                    }
                    var sprint = int.TryParse(v.ToString(), out var sid) ? Sprint(sid) : null;
                    if (sprint == null || (string)sprint["state"] == "closed")
                    {
                        throw Fail.Field(id, "Sprint with id " + v + " does not exist or is closed.");
                    }
                    return new JArray(ClosedSprints(issue, id).Concat(new JToken[] { sid }));
                case "epiclink":
                    var epic = Issue(Name(v));
                    return epic != null && (string)TypeOf(epic)["name"] == "Epic" ? epic.Key : throw Fail.Field(id, "Epic '" + Name(v) + "' does not exist or is not an epic.");
                case "issuelink":
                    var p = Issue(Name(v));
                    if (p == null || IsSubtask(p) || p.Project != (string)project["key"] || p == issue)
                    {
                        throw Fail.Field(id, "Could not find valid parent issue '" + Name(v) + "'.");
                    }
                    return p.Key;
            }
            var list = Values(kind, project);
            if (list == null)
            {
                throw Fail.Field(id, "Field '" + id + "' cannot be set. It is not on the appropriate screen, or unknown.");
            }
            if (kind == "versions" || kind == "components")
            {
                return new JArray(Items(v).Select(x => (string)(Pick(list, x) ?? throw Fail.Field(id, ListPath(kind) + " '" + Name(x) + "' is not valid"))["id"]));
            }
            return (string)(Pick(list, v) ?? throw Fail.Field(id, "Specify a valid '" + id + "' id or name (" + Name(v) + ")"))["id"];
        }

        private static IEnumerable<JToken> Items(JToken v)
        {
            return v is JArray a ? a : new JArray(v);
        }

        private string ResolveUser(string field, JToken v, JObject project)
        {
            var u = User(Name(v)) ?? throw Fail.Field(field, "User '" + Name(v) + "' does not exist.");
            if (field == "assignee" && !IsMember(project, (string)u["name"]))
            {
                throw Fail.Field(field, "User '" + u["name"] + "' cannot be assigned issues.");
            }
            return (string)u["name"];
        }

        /// <summary>
        /// Normalises a JIRA date-time ("2024-03-05T10:00:00.000+0100", "+01:00" or "Z") to UTC in
        /// JIRA's form; null when it does not parse.
        /// </summary>
        public static string IsoDate(string text)
        {
            text = Regex.Replace(text.Trim(), @"([+-]\d\d)(\d\d)$", "$1:$2");
            return DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var d) ? d.UtcDateTime.ToString(IsoFormat, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// Sets REST field values on an issue, as a create (from the create screen) or an edit (from
        /// the edit screen); the field errors go out together. A null user (the seed) skips the
        /// permission checks.
        /// </summary>
        public void Apply(Issue i, JObject input, bool create, JObject user)
        {
            var project = ProjectOf(i);
            var type = TypeOf(i);
            var screen = ScreenFields(project, type, create).ToDictionary(f => (string)f["id"]);
            var errors = new JObject();
            foreach (var p in input.Properties().Where(p => !ReadOnlyFields.Contains(p.Name) && p.Name != "project" && !(create && p.Name == "issuetype")
                && !(p.Name == "parent" && Name(p.Value) == "" && !IsSubtask(i))))
            {
                try
                {
                    if (!screen.TryGetValue(p.Name, out var field) && !(p.Name == "parent" && IsSubtask(i) && (field = Field("parent")) != null))
                    {
                        throw Fail.Field(p.Name, "Field '" + p.Name + "' cannot be set. It is not on the appropriate screen, or unknown.");
                    }
                    if (p.Name == "timetracking")
                    {
                        SetEstimates(i, p.Value as JObject ?? new JObject(), p.Name);
                        continue;
                    }
                    var value = Resolve(field, p.Value, project, i);
                    if (user != null && (p.Name == "assignee" && !Has(user, "ASSIGN_ISSUES") || p.Name == "reporter" && !Has(user, "MODIFY_REPORTER"))
                        && (string)value != (create && p.Name == "reporter" ? (string)user["name"] : i.S(p.Name)))
                    {
                        throw Fail.Field(p.Name, "You do not have permission to set the " + field["name"] + ".");
                    }
                    if (p.Name == "issuetype" && (bool)Find(List("issueTypes"), (string)value, "id")["subtask"] != (bool)type["subtask"])
                    {
                        throw Fail.Field(p.Name, "The issue type can only be changed between sub-task and standard types by a conversion.");
                    }
                    i[p.Name] = value;
                }
                catch (Fail f)
                {
                    errors.Merge(f.Errors);
                }
            }
            foreach (var f in screen.Values.Where(f => (bool?)f["required"] == true && (string)f["id"] != "project" && (string)f["id"] != "timetracking"))
            {
                var v = i[(string)f["id"]];
                if (v == null || v.ToString().Trim().Length == 0)
                {
                    errors[(string)f["id"]] = (string)f["name"] + " is required.";
                }
            }
            if (errors.Count > 0)
            {
                throw new Fail(400, null, errors);
            }
            i["updated"] = Now();
        }

        /// <summary>
        /// Sets the original and remaining estimates from time tracking values ("1w 2d 3h 4m"; an empty
        /// original estimate clears it, an empty remaining one counts as not given); with no work
        /// logged, a new original estimate also sets the remaining one.
        /// </summary>
        public void SetEstimates(Issue i, JObject tt, string field)
        {
            var original = tt["originalEstimate"];
            var remaining = tt["remainingEstimate"]?.ToString().Trim().Length > 0 ? tt["remainingEstimate"] : null;
            if (original != null)
            {
                i["timeoriginalestimate"] = Secs(original.ToString(), field);
                if (remaining == null && i.Secs("timespent") == 0)
                {
                    i["timeestimate"] = i["timeoriginalestimate"];
                }
            }
            if (remaining != null)
            {
                i["timeestimate"] = Secs(remaining.ToString(), field);
            }
        }

        private long Unit(char c)
        {
            long hour = 3600, day = (long)Seed["hoursPerDay"] * hour;
            return c == 'w' ? (long)Seed["daysPerWeek"] * day : c == 'd' ? day : c == 'h' ? hour : c == 'm' ? 60 : 1;
        }

        /// <summary>
        /// Seconds of a JIRA duration like "1w 2d 3h 4m" (a bare number is minutes); null for an empty
        /// text.
        /// </summary>
        public long? Secs(string text, string field)
        {
            text = (text ?? "").Trim();
            if (text.Length == 0)
            {
                return null;
            }
            if (long.TryParse(text, out var minutes))
            {
                return minutes * 60;
            }
            long total = 0;
            foreach (var part in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var m = Regex.Match(part, @"^(\d+(?:\.\d+)?)([wdhms])$");
                if (!m.Success)
                {
                    throw Fail.Field(field, "Invalid time duration entered: " + text);
                }
                total += (long)(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * Unit(m.Groups[2].Value[0]));
            }
            return total;
        }

        public string Duration(long seconds)
        {
            var parts = new List<string>();
            foreach (var u in "wdhm")
            {
                if (seconds >= Unit(u))
                {
                    parts.Add(seconds / Unit(u) + u.ToString());
                    seconds %= Unit(u);
                }
            }
            return parts.Count == 0 ? "0m" : string.Join(" ", parts);
        }

        /// <summary>
        /// Creates an issue from REST fields (project, issuetype, parent first), with the defaults JIRA
        /// sets: key, status, reporter, priority, dates.
        /// </summary>
        public Issue Create(JObject fields, JObject user)
        {
            var project = Pick(List("projects"), fields["project"] ?? "") ?? throw Fail.Field("project", "project is required");
            var type = Pick(Values("issuetype", project), fields["issuetype"] ?? "") ?? throw Fail.Field("issuetype", "valid issue type is required");
            if (!keyCounters.ContainsKey((string)project["key"]))
            {
                keyCounters[(string)project["key"]] = 0;
            }
            var i = new Issue { Id = (nextId++).ToString(), Project = (string)project["key"] };
            i["issuetype"] = type["id"];
            i["status"] = Seed["initialStatus"];
            i["priority"] = Seed["defaultPriority"];
            i["reporter"] = user?["name"];
            i["created"] = Now();
            if ((bool)type["subtask"] && fields["parent"] != null)
            {
                i["parent"] = Resolve(Field("parent"), fields["parent"], project, i);
            }
            var rest = (JObject)fields.DeepClone();
            rest.Remove("parent");
            Apply(i, rest, true, user);
            i.Key = project["key"] + "-" + ++keyCounters[(string)project["key"]];
            Issues.Add(i);
            return i;
        }

        /// <summary>
        /// Adds one seed issue: its fields go through the create rules, then the seed's status,
        /// resolution, dates, worklogs, comments and attachments are kept.
        /// </summary>
        private void Load(JObject s)
        {
            var fields = (JObject)s["fields"].DeepClone();
            fields["project"] = ((string)s["key"]).Split('-')[0];
            fields["parent"] = s["parent"];
            var i = Create(fields, null);
            keyCounters[i.Project] = Math.Max(keyCounters[i.Project] - 1, int.Parse(((string)s["key"]).Split('-')[1]));
            i.Key = (string)s["key"];
            i["created"] = IsoDate((string)s["created"]);
            i["status"] = s["status"] ?? Seed["initialStatus"];
            i["resolution"] = s["resolution"] == null ? null : Find(List("resolutions"), (string)s["resolution"], "name")["id"];
            i["resolutiondate"] = s["resolutiondate"];
            string adjust = s["fields"]["timetracking"]?["remainingEstimate"] != null ? "leave" : "auto";
            foreach (JObject w in s["worklogs"] ?? new JArray())
            {
                AddWorklog(i, (string)w["author"], (string)w["started"], Secs((string)w["timeSpent"], "timeSpent").Value, (string)w["comment"], adjust, null);
            }
            foreach (JObject c in s["comments"] ?? new JArray())
            {
                i.Comments.Add(new JObject { ["id"] = (nextId++).ToString(), ["author"] = c["author"], ["body"] = c["body"], ["created"] = c["created"], ["updated"] = c["created"] });
            }
            foreach (JObject a in s["attachments"] ?? new JArray())
            {
                var copy = (JObject)a.DeepClone();
                copy["id"] = (nextId++).ToString();
                i.Attachments.Add(copy);
            }
            i.Worklogs.ForEach(w => w["created"] = w["updated"] = w["started"]);
            i["updated"] = i.Worklogs.Select(w => (string)w["started"]).Concat(i.Comments.Select(c => (string)c["created"])).Concat(new[] { i.S("created"), i.S("resolutiondate") ?? "" }).Max();
        }

        public JObject AddComment(Issue i, JObject user, string body)
        {
            var c = new JObject { ["id"] = (nextId++).ToString(), ["author"] = user["name"], ["body"] = body, ["created"] = Now(), ["updated"] = Now() };
            i.Comments.Add(c);
            i["updated"] = Now();
            return c;
        }

        /// <summary>
        /// Logs work on an issue and adjusts its remaining estimate: auto (reduce by the time spent),
        /// leave, manual (reduce by the given seconds) or new (set to the given seconds).
        /// </summary>
        public JObject AddWorklog(Issue i, string author, string started, long seconds, string comment, string adjust, long? adjustSeconds)
        {
            if (seconds <= 0)
            {
                throw Fail.Field("timeLogged", "You must indicate the time spent working.");
            }
            var w = new JObject
            {
                ["id"] = (nextId++).ToString(),
                ["author"] = author,
                ["comment"] = comment ?? "",
                ["started"] = IsoDate(started ?? "") ?? Now(),
                ["timeSpentSeconds"] = seconds,
                ["created"] = Now(),
                ["updated"] = Now()
            };
            i.Worklogs.Add(w);
            i["timespent"] = i.Secs("timespent") + seconds;
            long remaining = i.Secs("timeestimate");
            switch (adjust ?? "auto")
            {
                case "auto": i["timeestimate"] = Math.Max(0, remaining - seconds); break;
                case "manual": i["timeestimate"] = Math.Max(0, remaining - (adjustSeconds ?? 0)); break;
                case "new": i["timeestimate"] = adjustSeconds ?? 0; break;
            }
            i["updated"] = Now();
            return w;
        }

        /// <summary>
        /// Moves an issue along a workflow transition: the transition's fields are set, a move to a
        /// done status sets the resolution (the given one, else the default) and a move out of it
        /// clears it.
        /// </summary>
        public void DoTransition(Issue i, JObject body, JObject user)
        {
            string id = Name(body["transition"]);
            var t = (JObject)List("transitions").FirstOrDefault(x => (string)x["id"] == id && x["from"].Any(s => (string)s == i.S("status")))
                ?? throw new Fail(400, "Transition id '" + id + "' is not valid for this issue.");
            var allowed = (t["fields"] ?? new JArray()).Select(f => (string)f).ToList();
            var fields = body["fields"] as JObject ?? new JObject();
            var errors = new JObject();
            string resolution = null;
            foreach (var p in fields.Properties())
            {
                try
                {
                    if (!allowed.Contains(p.Name))
                    {
                        throw Fail.Field(p.Name, "Field '" + p.Name + "' cannot be set. It is not on the appropriate screen, or unknown.");
                    }
                    var v = Resolve(Field(p.Name), p.Value, ProjectOf(i), i);
                    if (p.Name == "resolution")
                    {
                        resolution = (string)v;
                    }
                    else
                    {
                        i[p.Name] = v;
                    }
                }
                catch (Fail f)
                {
                    errors.Merge(f.Errors);
                }
            }
            if (errors.Count > 0)
            {
                throw new Fail(400, null, errors);
            }
            bool done = (string)Status((string)t["to"])["statusCategory"]["key"] == "done";
            i["status"] = t["to"];
            i["resolution"] = done ? resolution ?? (string)Seed["defaultResolution"] : null;
            i["resolutiondate"] = done ? Now() : null;
            foreach (var c in body["update"]?["comment"] ?? new JArray())
            {
                AddComment(i, user, (string)c["add"]?["body"]);
            }
            i["updated"] = Now();
        }

        /// <summary>
        /// Deletes an issue (and its sub-tasks when asked; refused otherwise) and the epic links to it.
        /// </summary>
        public void Delete(Issue i, bool withSubtasks)
        {
            var subtasks = Subtasks(i).ToList();
            if (subtasks.Count > 0 && !withSubtasks)
            {
                throw new Fail(400, "The issue '" + i.Key + "' has subtasks. You must specify the 'deleteSubtasks' parameter to delete this issue.");
            }
            Issues.Remove(i);
            subtasks.ForEach(s => Issues.Remove(s));
            foreach (var link in List("fields").Cast<JObject>().Where(f => Kind(f) == "epiclink").Select(f => (string)f["id"]))
            {
                foreach (var other in Issues.Where(o => o.S(link) == i.Key))
                {
                    other[link] = null;
                }
            }
        }

        /// <summary>
        /// The text of a field or column as the sheet of the older add-in shows it (its English column
        /// names, field ids or field names), in the user's time zone.
        /// </summary>
        public string Display(Issue i, string column, JObject user)
        {
            switch (column)
            {
                case "Key": return i.Key;
                case "Images": return string.Join(",", i.Attachments.Select(a => (string)a["filename"]));
                case "Sub-Tasks": return string.Join(",", Subtasks(i).Select(s => s.Key));
                case "Progress": return Percent(i.Secs("timespent"), i.Secs("timespent") + i.Secs("timeestimate"));
                case "Σ Progress": return Percent(Sum(i, "timespent", true), Sum(i, "timespent", true) + Sum(i, "timeestimate", true));
                case "Work Ratio": return Percent(i.Secs("timespent"), i.Secs("timeoriginalestimate"));
                case "Σ Original Estimate": return Shown(Sum(i, "timeoriginalestimate", true));
                case "Σ Remaining Estimate": return Shown(Sum(i, "timeestimate", true));
                case "Σ Time Spent": return Shown(Sum(i, "timespent", true));
            }
            var field = FieldByColumn(column);
            if (field == null)
            {
                return "";
            }
            string id = (string)field["id"], kind = Kind(field);
            var v = i[id];
            if (id == "project")
            {
                return (string)ProjectOf(i)["name"];
            }
            if (v == null)
            {
                return id == "resolution" ? "Unresolved" : "";
            }
            var tz = Zone(user);
            switch (kind)
            {
                case "user": return (string)User((string)v)["displayName"];
                case "users": return string.Join(",", v.Select(u => (string)User((string)u)["displayName"]));
                case "option": return (string)Find(field["options"], (string)v, "id")["value"];
                case "options": return string.Join(",", v.Select(o => (string)Find(field["options"], (string)o, "id")["value"]));
                case "option-with-child":
                    var parent = Find(field["options"], (string)v[0], "id");
                    return parent["value"] + (v.Count() > 1 ? " - " + Find(parent["children"], (string)v[1], "id")["value"] : "");
                case "labels": return string.Join(",", v.Select(x => (string)x));
                case "sprint": return v.Any() ? (string)Sprint((int)v.Last())["name"] : "";
                case "date": return DateTime.ParseExact((string)v, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd/MMM/yy", CultureInfo.InvariantCulture);
                case "datetime":
                    var at = TimeZoneInfo.ConvertTimeFromUtc(DateTimeOffset.Parse(Regex.Replace((string)v, @"([+-]\d\d)(\d\d)$", "$1:$2"), CultureInfo.InvariantCulture).UtcDateTime, tz);
                    return at.ToString("dd/MMM/yy h:mm tt", CultureInfo.InvariantCulture);
                case "number":
                    return id.StartsWith("time") ? Duration(i.Secs(id)) : ((double)v).ToString(CultureInfo.InvariantCulture);
            }
            var list = Values(kind, ProjectOf(i));
            if (list != null)
            {
                return v is JArray ? string.Join(",", v.Select(x => (string)Find(list, (string)x, "id")["name"])) : (string)Find(list, (string)v, "id")["name"];
            }
            return v.ToString();
        }

        /// <summary>
        /// The seconds of a time field on the issue, with its sub-tasks' when asked.
        /// </summary>
        public long Sum(Issue i, string field, bool withSubtasks)
        {
            return (withSubtasks ? new[] { i }.Concat(Subtasks(i)) : new[] { i }).Sum(x => x.Secs(field));
        }

        private string Shown(long seconds)
        {
            return seconds == 0 ? "" : Duration(seconds);
        }

        private static string Percent(long part, long whole)
        {
            return whole <= 0 ? "" : (part * 100 / whole) + "%";
        }

        public static TimeZoneInfo Zone(JObject user)
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById((string)user?["timeZone"] ?? "UTC");
            }
            catch (Exception)
            {
                return TimeZoneInfo.Utc;
            }
        }
    }
}
