// Stand-in for a JIRA server and its add-ons (the Excel add-ins' server side): the JQL it evaluates, which
// is the JQL the add-ins send and its own filters use: =, !=, IN, NOT IN, IS [NOT] EMPTY on issuekey,
// project, assignee, reporter, status, resolution, issuetype, priority and cf[N]; AND, OR, NOT,
// parentheses; currentUser(); ORDER BY.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace JiraServer
{
    /// <summary>
    /// Parses one JQL query against the data and runs it.
    /// </summary>
    internal class Jql
    {
        private static readonly Regex TokenPattern = new Regex(@"\G\s*(?:'((?:[^'\\]|\\.)*)'|""((?:[^""\\]|\\.)*)""|(!=|=|\(|\)|,)|([^\s()=!,'""]+))");
        private static readonly string[] Lists = { "status", "resolution", "issuetype", "priority" };

        private readonly List<(string Text, bool Quoted)> tokens = new List<(string, bool)>();
        private readonly Store data;
        private readonly JObject user;
        private int pos;

        private Jql(Store data, JObject user, string jql)
        {
            this.data = data;
            this.user = user;
            int at = 0;
            jql = jql ?? "";
            while (at < jql.Length && jql.Substring(at).Trim().Length > 0)
            {
                var m = TokenPattern.Match(jql, at);
                if (!m.Success)
                {
                    throw Error("Error in the JQL Query: The character '" + jql.Substring(at).Trim()[0] + "' is a reserved JQL character.");
                }
                bool quoted = m.Groups[1].Success || m.Groups[2].Success;
                string text = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
                tokens.Add((quoted ? Regex.Replace(text, @"\\(.)", "$1") : text, quoted));
                at = m.Index + m.Length;
            }
        }

        /// <summary>
        /// The issues a query finds, in its order (by key when it names none).
        /// </summary>
        public static List<Issue> Search(Store data, JObject user, string jql)
        {
            var q = new Jql(data, user, jql);
            Func<Issue, bool> where = i => true;
            if (q.Peek() != null && !q.IsWord("order"))
            {
                where = q.Or();
            }
            var sorts = new List<(Func<Issue, IComparable> Key, bool Desc)>();
            if (q.Accept("order"))
            {
                q.Expect("by");
                do
                {
                    var key = q.SortKey(q.Next("field name"));
                    bool desc = q.Accept("desc");
                    if (!desc)
                    {
                        q.Accept("asc");
                    }
                    sorts.Add((key, desc));
                }
                while (q.Accept(","));
            }
            if (q.Peek() != null)
            {
                throw Error("Error in the JQL Query: Expecting either 'OR' or 'AND' but got '" + q.Peek() + "'.");
            }
            var hits = data.Issues.Where(where).ToList();
            hits.Sort((a, b) =>
            {
                foreach (var (key, desc) in sorts)
                {
                    IComparable x = key(a), y = key(b);
                    int c = x == null ? (y == null ? 0 : 1) : y == null ? -1 : (desc ? -1 : 1) * x.CompareTo(y);
                    if (c != 0)
                    {
                        return c;
                    }
                }
                return string.CompareOrdinal(KeyOrder(a), KeyOrder(b));
            });
            return hits;
        }

        private static Fail Error(string message)
        {
            return new Fail(400, message);
        }

        private static string KeyOrder(Issue i)
        {
            return i.Project + "-" + i.Key.Split('-')[1].PadLeft(9, '0');
        }

        private string Peek()
        {
            return pos < tokens.Count ? tokens[pos].Text : null;
        }

        private bool IsWord(string word)
        {
            return pos < tokens.Count && !tokens[pos].Quoted && string.Equals(tokens[pos].Text, word, StringComparison.OrdinalIgnoreCase);
        }

        private bool Accept(string word)
        {
            if (IsWord(word))
            {
                pos++;
                return true;
            }
            return false;
        }

        private void Expect(string word)
        {
            if (!Accept(word))
            {
                throw Error("Error in the JQL Query: Expecting '" + word + "' but got '" + (Peek() ?? "end of query") + "'.");
            }
        }

        private string Next(string what)
        {
            return Peek() != null ? tokens[pos++].Text : throw Error("Error in the JQL Query: Expecting " + what + " but reached the end of the query.");
        }

        private Func<Issue, bool> Or()
        {
            var left = And();
            while (Accept("or"))
            {
                var l = left;
                var r = And();
                left = i => l(i) || r(i);
            }
            return left;
        }

        private Func<Issue, bool> And()
        {
            var left = Unary();
            while (Accept("and"))
            {
                var l = left;
                var r = Unary();
                left = i => l(i) && r(i);
            }
            return left;
        }

        private Func<Issue, bool> Unary()
        {
            if (Accept("not"))
            {
                var inner = Unary();
                return i => !inner(i);
            }
            if (Accept("("))
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            return Clause();
        }

        /// <summary>
        /// One "field operator value" clause; values are checked against the data as JIRA does.
        /// </summary>
        private Func<Issue, bool> Clause()
        {
            string name = Next("a field name");
            string field = FieldId(name);
            // Clauses on created, updated, duedate, resolutiondate and summary fail here with
            // JIRA's field-does-not-exist message, while JIRA accepts and searches those fields.
            if (field == null || field == "created" || field == "updated" || field == "duedate" || field == "resolutiondate" || field == "summary")
            {
                throw Error("Field '" + name + "' does not exist or you do not have permission to view it.");
            }
            bool negate;
            var values = new List<string>();
            if (Accept("is"))
            {
                negate = Accept("not");
                if (!Accept("empty") && !Accept("null"))
                {
                    throw Error("Error in the JQL Query: Expecting 'EMPTY' after 'IS'.");
                }
                values.Add(null);
            }
            else
            {
                negate = Accept("!=") || (Accept("not") && IsWord("in"));
                if (Accept("in"))
                {
                    Expect("(");
                    do
                    {
                        values.Add(Value(name, field));
                    }
                    while (Accept(","));
                    Expect(")");
                }
                else if (negate || Accept("="))
                {
                    values.Add(Value(name, field));
                }
                else
                {
                    // Only =, !=, IN, NOT IN and IS [NOT] EMPTY are parsed, so JIRA's ~, <, >, <=,
                    // >=, WAS and CHANGED operators end here with the missing-operator error,
                    // though JIRA accepts them.
                    throw Error("Error in the JQL Query: Expecting operator but got '" + (Peek() ?? "end of query") + "'.");
                }
            }
            return i =>
            {
                var have = IssueValues(i, field);
                bool match = values.Any(v => v == null ? !have.Any() : have.Contains(v));
                // For != and NOT IN, an issue whose field is empty matches, because its empty
                // value list contains none of the values. JIRA leaves such issues out, so there
                // assignee != x skips unassigned issues.
                return negate ? !match : match;
            };
        }

        /// <summary>
        /// The field id a JQL name stands for; null when it names none.
        /// </summary>
        private string FieldId(string name)
        {
            string n = name.ToLowerInvariant();
            var cf = Regex.Match(n, @"^cf\[(\d+)\]$");
            if (cf.Success)
            {
                return data.Field("customfield_" + cf.Groups[1].Value) != null ? "customfield_" + cf.Groups[1].Value : null;
            }
            switch (n)
            {
                case "issuekey": case "key": case "issue": return "key";
                case "type": return "issuetype";
                case "createddate": return "created";
                case "updateddate": return "updated";
                case "due": return "duedate";
                case "resolved": return "resolutiondate";
                case "project": case "assignee": case "reporter": case "status": case "resolution": case "issuetype": case "priority":
                case "created": case "updated": case "duedate": case "resolutiondate": case "summary":
                    return n;
            }
            return null;
        }

        /// <summary>
        /// One value of a clause, lower-cased; null for EMPTY. Keys, projects, users and list values must
        /// exist.
        /// </summary>
        private string Value(string name, string field)
        {
            bool quoted = pos < tokens.Count && tokens[pos].Quoted;
            string v = Next("a value");
            if (!quoted && Accept("("))
            {
                Expect(")");
                // currentUser() is the only function known here, and it takes no arguments. Other
                // JIRA functions, such as openSprints(), are reported as not found, and one given
                // an argument, such as membersOf("x"), fails at the closing parenthesis, though
                // JIRA runs both.
                if (!string.Equals(v, "currentUser", StringComparison.OrdinalIgnoreCase) || user == null)
                {
                    throw Error("Unable to find JQL function '" + v + "()'.");
                }
                return ((string)user["name"]).ToLowerInvariant();
            }
            if (!quoted && (string.Equals(v, "empty", StringComparison.OrdinalIgnoreCase) || string.Equals(v, "null", StringComparison.OrdinalIgnoreCase))
                || field == "resolution" && string.Equals(v, "unresolved", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            bool known = true;
            if (field == "key")
            {
                known = data.Issue(v) != null;
                if (!known)
                {
                    throw Error("An issue with key '" + v + "' does not exist for field '" + name + "'.");
                }
            }
            else if (field == "project")
            {
                known = Store.Find(data.List("projects"), v, "key", "name", "id") != null;
            }
            else if (field == "assignee" || field == "reporter")
            {
                known = data.User(v) != null;
            }
            else if (Lists.Contains(field))
            {
                known = Store.Find(ListOf(field), v, "id", "name") != null;
            }
            if (!known)
            {
                throw Error("The value '" + v + "' does not exist for the field '" + name + "'.");
            }
            return v.ToLowerInvariant();
        }

        /// <summary>
        /// The seed list of one of the list fields (status, resolution, issuetype, priority).
        /// </summary>
        private JArray ListOf(string field)
        {
            return data.List(field == "status" ? "statuses" : field == "resolution" ? "resolutions" : field == "issuetype" ? "issueTypes" : "priorities");
        }

        /// <summary>
        /// What a clause compares for an issue, lower-cased: key; project key, name, id; user name and
        /// account id; list id and name; the shown value of a custom field.
        /// </summary>
        private List<string> IssueValues(Issue i, string field)
        {
            var have = new List<string>();
            var v = i[field];
            if (field == "key")
            {
                have.Add(i.Key);
            }
            else if (field == "project")
            {
                var p = data.ProjectOf(i);
                have.AddRange(new[] { (string)p["key"], (string)p["name"], (string)p["id"] });
            }
            else if (v == null)
            {
                return have;
            }
            else if (field == "assignee" || field == "reporter")
            {
                have.AddRange(new[] { (string)v, (string)data.User((string)v)["accountId"] });
            }
            else if (Lists.Contains(field))
            {
                have.AddRange(new[] { (string)v, (string)Store.Find(ListOf(field), (string)v, "id")["name"] });
            }
            else
            {
                var f = data.Field(field);
                string kind = Store.Kind(f);
                if (kind == "user" || kind == "users" || kind == "labels" || kind == "sprint")
                {
                    have.AddRange(v is JArray ? v.Select(x => x.ToString()) : new[] { v.ToString() });
                }
                have.AddRange(data.Display(i, field, user).Split(','));
            }
            return have.Select(x => x.ToLowerInvariant()).ToList();
        }

        /// <summary>
        /// The value an ORDER BY field sorts an issue by; null sorts last.
        /// </summary>
        private Func<Issue, IComparable> SortKey(string name)
        {
            string field = FieldId(name) ?? throw Error("Field '" + name + "' does not exist or you do not have permission to view it.");
            switch (field)
            {
                case "key":
                    return KeyOrder;
                case "priority":
                    return i => i["priority"] == null ? null : (IComparable)(data.List("priorities").Count - data.List("priorities").IndexOf(Store.Find(data.List("priorities"), i.S("priority"), "id")));
                case "status":
                    return i => data.List("statuses").IndexOf(data.Status(i.S("status")));
                case "project":
                    return i => i.Project;
                case "created": case "updated": case "duedate": case "resolutiondate": case "summary":
                    return i => i.S(field);
            }
            return i =>
            {
                if (i[field] == null)
                {
                    return null;
                }
                var shown = data.Display(i, field, user);
                return double.TryParse(shown, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (IComparable)d : shown;
            };
        }
    }
}
