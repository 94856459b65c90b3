// Stand-in for a JIRA server and its add-ons (the Excel add-ins' server side): the requests of the add-ons
// installed on it: the newer add-in's server plug-in (/rest/excelConnector/1.0), its cloud add-on record,
// and the older add-in's plug-in (/rest/e2j/1.0). Every licence check refuses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace JiraServer
{
    public partial class Server
    {
        private static readonly string[] E2jEditable = { "Summary", "Description", "Environment", "Issue Type", "Priority", "Assignee", "Reporter", "Due Date", "Component/s", "Fix Version/s", "Affects Version/s", "Original Estimate", "Remaining Estimate", "Time Spent", "Security Level", "Status", "Resolution" };
        private static readonly string[] E2jTypes = { "SelectCFType", "MultiSelectCFType", "MultiUserCFType", "UserCFType", "DateCFType", "DateTimeCFType", "NumberCFType", "TextAreaCFType", "RenderableTextCFType", "GenericTextCFType" };

        /// <summary>
        /// The user a plug-in request names (path or body), else the one who sent it.
        /// </summary>
        private JObject As(Request r, string name)
        {
            return Data.User(name) ?? r.User;
        }

        /// <summary>
        /// The values a column of the older add-in's sheet offers for an issue (or for a new issue of
        /// the project when issue is null); null when it offers none.
        /// </summary>
        private List<string> Options(Issue i, JObject project, string column)
        {
            if (column == "Status")
            {
                return i == null ? null : new[] { (string)Data.Status(i.S("status"))["name"] }.Concat(Data.Transitions(i, false, null).Select(t => (string)t["to"]["name"])).Distinct().ToList();
            }
            var field = Data.FieldByColumn(column);
            if (field == null)
            {
                return null;
            }
            string kind = Store.Kind(field);
            switch (kind)
            {
                case "option":
                case "options":
                    return field["options"].Select(o => (string)o["value"]).ToList();
                case "option-with-child":
                    return field["options"].SelectMany(o => new[] { (string)o["value"] }.Concat((o["children"] ?? new JArray()).Select(c => o["value"] + " - " + c["value"]))).ToList();
                case "user":
                case "users":
                    return ((string)field["id"] == "assignee" ? project["members"].Select(m => Data.User((string)m)) : Data.List("users").Cast<JObject>()).Select(u => (string)u["displayName"]).ToList();
                case "issuetype":
                    return Data.Values(kind, project).Where(t => (bool)t["subtask"] == (i != null && Data.IsSubtask(i))).Select(t => (string)t["name"]).ToList();
                case "status":
                    return null;
            }
            return Data.Values(kind, project)?.Select(v => (string)v["name"]).ToList();
        }

        /// <summary>
        /// The columns' values for an issue (or a new issue of the project), those that offer any.
        /// </summary>
        private JObject DropDowns(Issue i, JObject project, List<string> columns)
        {
            return new JObject(columns.Select(c => (c, o: Options(i, project, c))).Where(x => x.o != null).Select(x => new JProperty(x.c, new JArray(x.o))));
        }

        private static long Percent(long part, long whole)
        {
            return whole <= 0 ? 0 : part * 100 / whole;
        }

        /// <summary>
        /// Logs work for the older add-in: the body has "date" as d/M/yyyy HH:mm (any date separator)
        /// in the user's time zone, a comment and the user name.
        /// </summary>
        private Reply E2jWorklog(Request r, string adjust)
        {
            var body = r.Json;
            var user = As(r, (string)body["username"]);
            var m = Regex.Match((string)body["date"] ?? "", @"^(\d+)\D(\d+)\D(\d+) (\d+):(\d+)$");
            string started = null;
            if (m.Success)
            {
                var local = new DateTime(int.Parse(m.Groups[3].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value), int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value), 0);
                started = TimeZoneInfo.ConvertTimeToUtc(local, Store.Zone(user)).ToString(Store.IsoFormat, CultureInfo.InvariantCulture);
            }
            Data.AddWorklog(Data.Get(r["key"]), (string)user["name"], started, long.Parse(r["seconds"]), (string)body["comment"], adjust, r["newSeconds"] == null ? (long?)null : long.Parse(r["newSeconds"]));
            return NoContent();
        }

        /// <summary>
        /// Converts an issue to another issue type, to or from a sub-task; values of fields the new type
        /// does not have are dropped.
        /// </summary>
        private Reply ConvertIssueType(Request r, bool toSubtask)
        {
            var i = Data.Get(r["issueKey"]);
            var project = Data.ProjectOf(i);
            var type = Data.Values("issuetype", project).FirstOrDefault(t => (string)t["id"] == r["targetIssueType"] && (bool)t["subtask"] == toSubtask)
                ?? throw new Fail(400, "Issue type '" + r["targetIssueType"] + "' is not a valid " + (toSubtask ? "sub-task" : "standard") + " issue type of project " + project["key"] + ".");
            if (toSubtask)
            {
                if (Data.Subtasks(i).Any())
                {
                    throw new Fail(400, "Issue " + i.Key + " has sub-tasks and cannot become a sub-task.");
                }
                i["parent"] = Data.Resolve(Data.Field("parent"), r["parentKey"] ?? "", project, i);
            }
            else
            {
                i["parent"] = null;
            }
            i["issuetype"] = type["id"];
            foreach (var f in Data.List("fields").Cast<JObject>().Where(f => f["types"] != null && (string)f["id"] != "parent" && !f["types"].Any(t => (string)t == (string)type["name"])))
            {
                i[(string)f["id"]] = null;
            }
            i["updated"] = Store.Now();
            return Json(new JObject { ["issueKey"] = i.Key, ["issueType"] = type["name"], ["parentKey"] = i.S("parent") });
        }

        /// <summary>
        /// The add-ons' requests.
        /// </summary>
        private void AddOnRoutes()
        {
            var addOn = (JObject)Data.Seed["addOn"];
            const string ec = "/rest/excelConnector/1.0/";
            On("GET", ec + "license/isLicenseValid", r => Json(new JObject { ["state"] = false, ["message"] = addOn["message"], ["description"] = addOn["description"], ["maintenanceExpiryDate"] = addOn["maintenanceExpiryDate"] }), "server");
            On("GET", ec + "license/pluginVersion", r => Text(addOn["pluginVersion"]), "server");
            On("GET", ec + "license/licenseDetails", r => Text("Licensee: " + addOn["licensee"] + "\nLicence type: " + addOn["licenseType"] + "\nStatus: invalid\n" + addOn["message"]), "server");
            On("GET", ec + "configuration", r => Json(new JObject { ["respectBulkCreation"] = addOn["respectBulkCreation"], ["bulkIssueCreationBoundary"] = addOn["bulkIssueCreationBoundary"] }), "server");
            On("GET", ec + "conversion/toSubTask", r => ConvertIssueType(r, true), "server");
            On("GET", ec + "conversion/fromSubTask", r => ConvertIssueType(r, false), "server");
            // For any key, the stub answers with state ENABLED and a licence that is never active.
            // Jira Cloud instead reports the add-on's real state and licence, so AssembleEcLicense
            // always yields the invalid licence against this stub.
            On("GET", "/rest/atlassian-connect/1/addons/{key}", r => Json(new JObject
            {
                ["key"] = r["key"],
                ["version"] = addOn["cloudVersion"],
                ["state"] = "ENABLED",
                ["license"] = new JObject { ["active"] = false, ["type"] = addOn["licenseType"], ["evaluation"] = false, ["supportEntitlementNumber"] = null },
                ["links"] = new JObject { ["self"] = new JArray(new JObject { ["href"] = BaseUrl + "/rest/atlassian-connect/1/addons/" + r["key"] }) }
            }), "cloud");

            const string e2j = "/rest/e2j/1.0/";
            On("GET", e2j + "isLicenseValid", r => Text("false"), "server");
            On("GET", e2j + "getLicenseInfo", r => Json(new JArray(addOn["licensee"], "Invalid: " + addOn["message"])), "server");
            On("GET", e2j + "getDateFormat", r => Text(Data.Seed["dateFormat"]), "server");
            On("GET", e2j + "getDateTimeFormat", r => Text(Data.Seed["dateTimeFormat"]), "server");
            On("GET", e2j + "getUserLocale/{user}", r => Text((Data.User(r["user"]) ?? throw new Fail(404, "User '" + r["user"] + "' does not exist."))["locale"]), "server");
            On("GET", e2j + "getJIRALocale", r => Text(Data.Seed["locale"]), "server");
            On("GET", e2j + "getTimeTrackingDaysPerWeek", r => Text(Data.Seed["daysPerWeek"]), "server");
            On("GET", e2j + "getTimeTrackingHoursPerDay", r => Text(Data.Seed["hoursPerDay"]), "server");
            On("GET", e2j + "getAllProjects", r => Json(Data.List("projects").Select(p => new JObject { ["name"] = p["name"], ["key"] = p["key"] })), "server");
            On("GET", e2j + "getUserFavouriteFilters/{user}", r =>
            {
                var user = As(r, r["user"]);
                return Json(Data.List("filters").Where(f => IsFavourite(f, user)).Select(f => new JObject
                {
                    ["name"] = f["name"],
                    ["issuesCount"] = Jql.Search(Data, user, (string)f["jql"]).Count.ToString(),
                    ["filterId"] = f["id"]
                }));
            }, "server");
            On("GET", e2j + "getIssuesFromSelectedFilter/{id}/{user}", r =>
            {
                var user = As(r, r["user"]);
                var filter = Store.Find(VisibleFilters(user), r["id"], "id") ?? throw new Fail(404, "Filter " + r["id"] + " does not exist.");
                return Json(Jql.Search(Data, user, (string)filter["jql"]).Select(i => i.Key));
            }, "server");
            On("GET", e2j + "getRequiredFieldsForCreate/{project}", r =>
            {
                var p = Data.GetProject(r["project"]);
                var types = Data.Values("issuetype", p).Where(t => !(bool)t["subtask"]).ToList();
                var required = types.Select(t => Data.ScreenFields(p, t, true).Where(f => (bool?)f["required"] == true && (string)f["id"] != "project").Select(f => (string)f["name"]));
                return Json(required.Aggregate((a, b) => a.Intersect(b)));
            }, "server");
            On("GET", e2j + "getUsernameByFullName/{name}", r => Text((Store.Find(Data.List("users"), r["name"], "displayName") ?? throw new Fail(404, "No user with the full name '" + r["name"] + "'."))["name"]), "server");
            On("GET", e2j + "isIssueEditable/{key}", r => Text(Data.Get(r["key"]) == null ? "false" : "true"), "server");
            On("GET", e2j + "getSecurityLevelForIssue/{user}/{key}", r =>
            {
                var i = Data.Get(r["key"]);
                return i["security"] == null ? Text("") : Json(Data.Ref("securitylevel", Data.Values("securitylevel", Data.ProjectOf(i)).First(l => (string)l["id"] == i.S("security"))));
            }, "server");
            On("GET", e2j + "setSecurityLevelForIssue/{user}/{key}/{level}", r =>
            {
                var i = Data.Get(r["key"]);
                i["security"] = Data.Resolve(Data.Field("security"), r["level"], Data.ProjectOf(i), i);
                return Text("");
            }, "server");
            On("GET", e2j + "setSecurityLevelForIssue/{user}/{key}", r =>
            {
                Data.Get(r["key"])["security"] = null;
                return Text("");
            }, "server");
            On("GET", e2j + "getSecurityLevels/{user}/{project}", r => Json(Data.Values("securitylevel", Data.GetProject(r["project"])).Select(l => Data.Ref("securitylevel", l))), "server");
            On("GET", e2j + "getIssueTypesForIssue/{key}/{project}/{user}", r =>
            {
                var i = Data.Get(r["key"]);
                return Json(Options(i, Data.ProjectOf(i), "Issue Type"));
            }, "server");
            On("GET", e2j + "getAllIssueUsers/{key}", r => Json(Data.ProjectOf(Data.Get(r["key"]))["members"]), "server");
            On("GET", e2j + "getSubTasksList/{key}", r => Json(Data.Subtasks(Data.Get(r["key"])).Select(s => s.Key)), "server");
            foreach (var (name, field) in new[] { ("TimeSpent", "timespent"), ("OriginalEstimate", "timeoriginalestimate"), ("RemainingEstimate", "timeestimate") })
            {
                On("GET", e2j + "get" + name + "/{key}", r => Text(Data.Sum(Data.Get(r["key"]), field, false)), "server");
                On("GET", e2j + "get" + name + "WithSubTasks/{key}", r => Text(Data.Sum(Data.Get(r["key"]), field, true)), "server");
            }
            foreach (var withSubtasks in new[] { false, true })
            {
                On("GET", e2j + "getIssueProgress" + (withSubtasks ? "WithSubTasks" : "") + "/{key}", r =>
                {
                    var i = Data.Get(r["key"]);
                    return Text(Percent(Data.Sum(i, "timespent", withSubtasks), Data.Sum(i, "timespent", withSubtasks) + Data.Sum(i, "timeestimate", withSubtasks)));
                }, "server");
            }
            On("GET", e2j + "getWorkRatio/{key}", r =>
            {
                var i = Data.Get(r["key"]);
                return Text(i["timeoriginalestimate"] == null ? -1 : Percent(i.Secs("timespent"), i.Secs("timeoriginalestimate")));
            }, "server");
            On("GET", e2j + "getCustomFieldsInfo/{locale}", r => Json(new JObject(Data.List("fields").Where(f => f["e2j"] != null).Select(f => new JProperty((string)f["name"], new JObject { ["id"] = f["id"], ["type"] = f["e2j"] })))), "server");
            On("GET", e2j + "getCFType/{id}", r => Text(Data.Field(r["id"])?["schema"]["custom"]), "server");
            On("GET", e2j + "getCFType", r => Text(""), "server");
            On("GET", e2j + "getCustomFieldId/{name}", r => Text((Store.Find(Data.List("fields").Where(f => f["e2j"] != null), r["name"], "name") ?? throw new Fail(404, "No custom field named '" + r["name"] + "'."))["id"]), "server");
            On("POST", e2j + "getRequiredFields", r => Json(r.Json.Select(k => Data.Get((string)k)).SelectMany(i => Data.ScreenFields(Data.ProjectOf(i), Data.TypeOf(i), false))
                .Where(f => (bool?)f["required"] == true).Select(f => (string)f["name"]).Distinct()), "server");
            On("POST", e2j + "getIssueTypeIdByName", r =>
            {
                string key = (string)r.Json["issueOrProjectKey"];
                var project = Data.Issue(key) is Issue i ? Data.ProjectOf(i) : Data.GetProject(key);
                return Text((Store.Find(Data.Values("issuetype", project), (string)r.Json["issueTypeName"], "name") ?? throw new Fail(404, "No issue type '" + r.Json["issueTypeName"] + "' in project " + project["key"] + "."))["id"]);
            }, "server");
            On("POST", e2j + "getIssueTypeNameById", r => Text((Store.Find(Data.List("issueTypes"), (string)r.Json["issueTypeId"], "id") ?? throw new Fail(404, "No issue type " + r.Json["issueTypeId"] + "."))["name"]), "server");
            On("POST", e2j + "setOriginalEstimate", r =>
            {
                Data.Get((string)r.Json["issueKey"])["timeoriginalestimate"] = long.Parse((string)r.Json["originalEstimate"]);
                return NoContent();
            }, "server");
            On("POST", e2j + "setRemainingEstimate", r =>
            {
                Data.Get((string)r.Json["issueKey"])["timeestimate"] = long.Parse((string)r.Json["remainingEstimate"]);
                return NoContent();
            }, "server");
            On("POST", e2j + "getCustomFieldValue", r => Text(Data.Display(Data.Get((string)r.Json["issueKey"]), (string)r.Json["customFieldId"], r.User)), "server");
            On("POST", e2j + "getOptionsForCustomField", r =>
            {
                var i = Data.Get((string)r.Json["issueKey"]);
                return Json(Options(i, Data.ProjectOf(i), (string)r.Json["customFieldId"]) ?? new List<string>());
            }, "server");
            On("POST", e2j + "addWorklogAndAutoAdjustRemainingEstimate/{key}/{seconds}", r => E2jWorklog(r, "auto"), "server");
            On("POST", e2j + "addWorklogAndRetainRemainingEstimate/{key}/{seconds}", r => E2jWorklog(r, "leave"), "server");
            On("POST", e2j + "addWorklogWithNewRemainingEstimate/{key}/{seconds}/{newSeconds}", r => E2jWorklog(r, "new"), "server");
            On("POST", e2j + "getSubtasksForIssues", r => Json(new JObject(r.Json.Select(k => (string)k).Distinct().Select(k => (k, i: Data.Issue(k))).Where(e => e.i != null && !Data.IsSubtask(e.i))
                .Select(e => new JProperty(e.k, new JArray(Data.Subtasks(e.i).Select(s => s.Key).ToArray()))))), "server");
            On("POST", e2j + "isCustomFieldsSupported", r => Json(r.Json.Select(h => (string)h).Select(h => !E2jEditable.Contains(h) && !(Data.FieldByColumn(h) is JObject f && E2jTypes.Contains((string)f["e2j"])))), "server");
            On("POST", e2j + "canWrapTextInExcel", r => Json(r.Json.Select(h => (string)h).Select(h => h == "Summary" || h == "Description" || h == "Environment"
                || Data.FieldByColumn(h) is JObject f && ((string)f["e2j"] == "TextAreaCFType" || (string)f["e2j"] == "RenderableTextCFType"))), "server");
            On("POST", e2j + "getActualData", r =>
            {
                var user = As(r, (string)r.Json["username"]);
                var columns = r.Json["columnNames"].Select(c => (string)c).ToList();
                return Json(r.Json["issueKeys"].Select(k => (string)k).Distinct().Select(k => new JObject
                {
                    ["issueKey"] = k,
                    ["data"] = Data.Issue(k) is Issue i ? new JObject(columns.Distinct().Select(c => new JProperty(c, Data.Display(i, c, user)))) : new JObject()
                }));
            }, "server");
            On("POST", e2j + "getDropDowns", r =>
            {
                var columns = r.Json["columnNames"].Select(c => (string)c).Distinct().ToList();
                return Json(r.Json["issueKeys"].Select(k => Data.Issue((string)k)).Where(i => i != null).Select(i => new JObject
                {
                    ["issueKey"] = i.Key,
                    ["data"] = DropDowns(i, Data.ProjectOf(i), columns)
                }));
            }, "server");
            On("POST", e2j + "getDropDownsForIssueCreate", r =>
            {
                var project = Data.GetProject((string)r.Json["projectKey"]);
                var columns = r.Json["columnNames"].Select(c => (string)c).Distinct().ToList();
                return Json(new JArray(new JObject
                {
                    ["issueKey"] = null,
                    ["data"] = DropDowns(null, project, columns)
                }));
            }, "server");
        }
    }
}
