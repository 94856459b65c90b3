/*
 * Builds outgoing issues from sheet values and checks the JSON they turn into. Outgoing creates an
 * IssueToSend for row 5 and turns its prepared fields into a JObject, writing any failed field as
 * the text "failed: " followed by its error. Same then compares that JObject with the expected
 * JSON structurally, so key order and spacing do not matter. Other tests pick creation strategies
 * by issue count, create issues on a separate server, and reset the permission service's private
 * map by reflection. One test pages the project box by adding 1100 projects to the list the meta
 * service returns, then removing them again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExcelConnector.Api;
using ExcelConnector.Api.REST;
using ExcelConnector.Models.Configuration;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Implementations;
using ExcelConnector.Services.Interfaces;
using FluentAssertions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ExcelConnector
{
    /// <summary>
    /// The rules the issue jobs rest on: how sheet values go out per field type, when issues are
    /// created in bulk, what a user without the permissions is offered, how the project box pages.
    /// </summary>
    [Collection("AddIn")]
    public class IssueRulesTest : IssueSheetTest
    {
        public IssueRulesTest(AddInFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void SheetValuesGoOutInTheFormOfTheirFieldType()
        {
            LogInWithIssues(fixture.Server);
            // For an existing key, neither the project nor the issue key appears among the
            // outgoing fields; selects and versions go out by id and users by name.
            var existing = Outgoing(new Dictionary<string, string>
            {
                ["issueKey"] = "DEMO-2", ["project"] = "Demo Project", ["issuetype"] = "Story", ["summary"] = "Login", ["priority"] = "Low",
                ["customfield_10100"] = "Minor", ["customfield_10101"] = "Linux, macOS", ["customfield_10102"] = "Europe -> France",
                ["customfield_10103"] = "jsmith", ["customfield_10104"] = "admin, adoe", ["customfield_10105"] = "2025-01-02",
                ["customfield_10106"] = "2025-01-02 03:04:00", ["customfield_10107"] = "8", ["labels"] = "a, b", ["fixVersions"] = "1.0",
                ["timeoriginalestimate"] = "2d", ["timeestimate"] = "4h", ["customfield_10111"] = "Sprint 3", ["customfield_10112"] = "Relaunch",
                ["parent"] = "DEMO-1", ["customfield_10110"] = null,
            });
// Worked values: 'Europe -> France' becomes a parent value with a cascade child, 'Sprint 3'
// becomes the number 3, and '8' becomes 8.0. The two estimates join in one timetracking object,
// and a null custom field goes out as an empty array.
Same(existing, @"{
                'issuetype': { 'id': '10003' }, 'summary': 'Login', 'priority': { 'id': '4' }, 'customfield_10100': { 'id': '10102' },
                'customfield_10101': [ { 'id': '10111' }, { 'id': '10112' } ], 'customfield_10102': { 'value': 'Europe', 'cascade': { 'value': 'France' } },
                'customfield_10103': { 'name': 'jsmith' }, 'customfield_10104': [ { 'name': 'admin' }, { 'name': 'adoe' } ],
                'customfield_10105': '2025-01-02T00:00:00', 'customfield_10106': '2025-01-02T03:04:00.000+0000', 'customfield_10107': 8.0,
                'labels': [ 'a', 'b' ], 'fixVersions': [ { 'id': '10000' } ], 'customfield_10111': 3, 'customfield_10112': 'DEMO-1',
                'parent': { 'value': 'DEMO-1' }, 'customfield_10110': [], 'timetracking': { 'originalEstimate': '2d', 'remainingEstimate': '4h' } }");

            var created = Outgoing(new Dictionary<string, string>
            {
                ["issueKey"] = "%", ["project"] = "Demo Project", ["issuetype"] = "Sub-task", ["summary"] = "Part", ["parent"] = "demo-5", ["priority"] = null,
            });
            // For a new issue with key '%', the project goes out by id, the parent key is
            // upper-cased from demo-5 to DEMO-5 and sent as key, and a null priority is left out.
            Same(created, "{ 'project': { 'id': '10000' }, 'issuetype': { 'id': '10004' }, 'summary': 'Part', 'parent': { 'key': 'DEMO-5' } }");

            var wrong = new IssueToSend(new Dictionary<string, string>
            {
                ["issueKey"] = "DEMO-2", ["project"] = "Demo Project", ["issuetype"] = "Story", ["priority"] = "Urgent", ["customfield_10101"] = "Linux, Mac",
                ["customfield_10111"] = "Sprint 9",
            }, 6);
            // Urgent, Mac and Sprint 9 are unknown values for their fields, so the issue is
            // invalid and GetFailedFields names exactly those three fields.
            wrong.IsValid().Should().BeFalse();
            wrong.GetFailedFields().Select(field => field.Key).Should().BeEquivalentTo("priority", "customfield_10101", "customfield_10111");

            // An empty sprint cell sends no empty value; instead it sends a REMOVE_SPRINT entry
            // naming the sprint field.
            Same(Outgoing(new Dictionary<string, string> { ["issueKey"] = "DEMO-2", ["project"] = "Demo Project", ["issuetype"] = "Story", ["customfield_10111"] = "" }),
                "{ 'issuetype': { 'id': '10003' }, 'REMOVE_SPRINT': 'customfield_10111' }");
        }

        [Fact]
        public void NewIssuesAreCreatedInBulkOnlyAboveTheServersBoundary()
        {
            // With the first argument true and a boundary of 3, four issues take the bulk strategy
            // and three do not. With it false, even 50 issues are created one by one.
            var map = AddInFixture.Get<IApiFacadeStrategiesFactory>().GetIssueCreationStrategyMap();
            map.GetIssueCreationImplementation(new Configuration(true, 3), 4).Should().BeOfType<BulkIssueCreationStrategy>();
            map.GetIssueCreationImplementation(new Configuration(true, 3), 3).Should().BeOfType<SeparateIssueCreationStrategy>();
            map.GetIssueCreationImplementation(new Configuration(false, 3), 50).Should().BeOfType<SeparateIssueCreationStrategy>();

            // A separate server, stopped in finally, so the keys created here start at DEMO-10 on
            // that server alone.
            var server = StartServer();
            try
            {
                LogIn(server);
                var issues = Enumerable.Range(1, 4).Select(n => new IssueToSend(new Dictionary<string, string>
                {
                    ["issueKey"] = "%", ["project"] = "Demo Project", ["issuetype"] = "Task", ["summary"] = "Bulk " + n,
                }, 10 + n)).ToArray();
                // Each created issue keeps the row it was built with: rows 11 to 14 pair with
                // DEMO-10 to DEMO-13 in order.
                var created = AddInFixture.Get<IApiFacade>().CreateOrUpdate(issues).createdIssues;
                created.Select(issue => issue.key + " " + issue.GetRowIndex()).Should().Equal("DEMO-10 11", "DEMO-11 12", "DEMO-12 13", "DEMO-13 14");
                Search("key = DEMO-13").Single()["fields"]["summary"].ToString().Should().Be("Bulk 4");

                // The server rejects the second issue (no summary): the others keep their own rows.
                issues = Enumerable.Range(1, 4).Select(n => new IssueToSend(new Dictionary<string, string>
                {
                    ["issueKey"] = "%", ["project"] = "Demo Project", ["issuetype"] = "Task", ["summary"] = n == 2 ? "" : "Bulk " + n,
                }, 20 + n)).ToArray();
                created = AddInFixture.Get<IApiFacade>().CreateOrUpdate(issues).createdIssues;
                // Row 22 gets no key, and numbering goes on from DEMO-14 without a gap, so rows
                // 21, 23 and 24 map to DEMO-14, DEMO-15 and DEMO-16.
                created.Select(issue => issue.key + " " + issue.GetRowIndex()).Should().Equal("DEMO-14 21", "DEMO-15 23", "DEMO-16 24");
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AUserWithoutTheRightsIsOfferedNoAssigneeOrReporter()
        {
            LogIn(fixture.Server, "adoe");
            // The private userPermissionsForProject map is emptied by reflection here and again at
            // the end, so that the visibility checks rest on adoe's login alone and later tests
            // start from an empty map.
            typeof(UserPermissionService).GetField("userPermissionsForProject", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(AddInFixture.Get<IUserPermissionService>(), new Dictionary<string, Models.Permissions.UserPermissions>());
            fixture.GetResults("key = DEMO-5");
            // Selecting a cell in DEMO-5's row brings up the issue tab, while the assignee and
            // reporter boxes stay hidden for adoe.
            Select(Row("DEMO-5"), "summary");

            Ribbon.issueTab.Visible.Should().BeTrue();
            Ribbon.assigneSelect.Visible.Should().BeFalse();
            Ribbon.reporterSelect.Visible.Should().BeFalse();
            typeof(UserPermissionService).GetField("userPermissionsForProject", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(AddInFixture.Get<IUserPermissionService>(), new Dictionary<string, Models.Permissions.UserPermissions>());
        }

        [Fact]
        public void TheProjectBoxPagesLongListsAndNarrowsThemWhileTyping()
        {
            LogIn();
            List<Project> projects = AddInFixture.Get<IMetaService>().GetProjects();
            int seeded = projects.Count;
            // The test relies on GetProjects returning the list the box pages through, so adding
            // to it grows the box. The finally block removes the 1100 additions by position.
            projects.AddRange(Enumerable.Range(0, 1100).Select(n => new Project { Key = "P" + n, Name = "Project " + n }));
            try
            {
                Act(() => Ribbon.cbProject.RaiseTextChanged(""));
                var labels = Ribbon.cbProject.Items.Select(item => item.Label).ToList();
                // A page holds 1000 items: show all and previous at the top and next at the
                // bottom, leaving 997 projects, with projects[0] in the third slot.
                labels.Should().HaveCount(1000);
                labels.Take(3).Should().Equal("<< show all >>", "<< previous >>", projects[0].Name + " (" + projects[0].Key + ")");
                labels.Last().Should().Be("<< next >>");

                Act(() => Ribbon.cbProject.RaiseTextChanged("<< next >>"));
                // labels[998] is project index 996, the last one on the first page, so the next
                // page starts where the first page ended. It then holds the two top items, the
                // projects from index 996 on, and one more item.
                Ribbon.cbProject.Items[2].Label.Should().Be(labels[998]);
                Ribbon.cbProject.Items.Should().HaveCount(2 + (seeded + 1100 - 996) + 1);
                Act(() => Ribbon.cbProject.RaiseTextChanged("<< previous >>"));
                // Going back with previous restores the first page's 997 projects unchanged.
                Ribbon.cbProject.Items.Select(item => item.Label).Skip(2).Take(997).Should().Equal(labels.Skip(2).Take(997));

                // Text that is not a paging item narrows the list to matching projects, with show
                // all kept first.
                Act(() => Ribbon.cbProject.RaiseTextChanged("Project 1099"));
                Ribbon.cbProject.Items.Select(item => item.Label).Should().Equal("<< show all >>", "Project 1099 (P1099)");
            }
            finally
            {
                projects.RemoveRange(seeded, 1100);
            }
        }

        private static void Same(JObject actual, string expected)
        {
            // Serializing and re-parsing both sides compares plain parsed tokens. On a mismatch,
            // the failure message prints the actual JSON.
            JToken.DeepEquals(JObject.Parse(actual.ToString(Formatting.None)), JObject.Parse(expected)).Should().BeTrue("the fields are " + actual.ToString(Formatting.None));
        }

        private static JObject Outgoing(Dictionary<string, string> sheetFields)
        {
            var issue = new IssueToSend(sheetFields, 5);
            // A PreparedField stands for a field that failed to convert. Writing it as a string
            // makes the failure show up in the JSON comparison.
            return JObject.FromObject(issue.fields.ToDictionary(field => field.Key, field => field.Value is Models.Issues.Fields.PreparedField failed ? (object)("failed: " + failed.Error) : field.Value));
        }
    }
}
