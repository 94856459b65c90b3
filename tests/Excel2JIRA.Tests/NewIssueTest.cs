using System.Linq;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// A new issue's row started for the picked project, then created in JIRA, or
    /// cancelled.
    /// </summary>
    [Collection("add-in")]
    public class NewIssueTest
    {
        private static readonly string[] Headers = { "Key", "Summary", "Priority", "Assignee", "Severity", "Original Estimate" };

        private readonly AddInFixture fixture;
        private readonly Worksheet sheet;

        public NewIssueTest(AddInFixture fixture)
        {
            this.fixture = fixture;
            sheet = fixture.Sheet;
        }

        /// <summary>Starts a new issue of the project picked in the ribbon, adding the required column when asked.</summary>
        private System.Collections.Generic.List<string> StartNewIssue(string answer)
        {
            return Dialogs.Answer(() => fixture.Ribbon.createNewIssueButton.RaiseClick(), form =>
            {
                if (form.Text != "Add column")
                {
                    return false;
                }
                Dialogs.Click(form, answer);
                return true;
            });
        }

        /// <summary>
        /// The new row (above the last issue) shows only itself, marks the required cells and offers
        /// the project's values; Create makes the issue in JIRA and gives the row its key and link.
        /// </summary>
        [Fact]
        public void NewIssueIsCreatedFromItsRow()
        {
            using (var session = fixture.LogIn(Headers, new[] { "DEMO-2", "SUP-1" }))
            {
                fixture.Ribbon.cbProject.Text.Should().Be("Demo Project - DEMO");
                StartNewIssue("Yes").Should().ContainSingle().Which.Should().Contain("Issue Type is required field for issue creating.");

                ((string)sheet.Cells[4, 7].Value).Should().Be("Issue Type");
                ((string)sheet.Cells[6, 1].Value).Should().Be("<undefined>");
                ((bool)sheet.Rows[5].Hidden).Should().BeTrue();
                ((int)sheet.Cells[6, 2].Interior.ColorIndex).Should().Be(46);
                ((string)sheet.Cells[6, 7].Validation.Formula1).Should().Be("Epic,Bug,Task,Story");
                fixture.Ribbon.btnCreateNew.Visible.Should().BeTrue();
                fixture.Ribbon.sendToJiraButton.Enabled.Should().BeFalse();

                fixture.Edit(6, 2, "Add a logout button");
                fixture.Edit(6, 3, "Low");
                fixture.Edit(6, 4, "John Smith");
                fixture.Edit(6, 5, "Minor");
                fixture.Edit(6, 6, "2h");
                fixture.Edit(6, 7, "Task");
                var seen = Dialogs.Answer(() => fixture.Ribbon.btnCreateNew.RaiseClick());

                seen.Should().ContainSingle().Which.Should().Contain("Created issue: DEMO-10");
                JObject created = session.Issue("DEMO-10");
                ((string)created["summary"]).Should().Be("Add a logout button");
                ((string)created["issuetype"]["name"]).Should().Be("Task");
                ((string)created["priority"]["name"]).Should().Be("Low");
                ((string)created["assignee"]["name"]).Should().Be("jsmith");
                ((string)created["customfield_10100"]["value"]).Should().Be("Minor");
                ((long)created["timeoriginalestimate"]).Should().Be(7200);
                ((string)sheet.Cells[6, 1].Value).Should().Be("DEMO-10");
                ((string)sheet.Cells[6, 1].Hyperlinks[1].Address).Should().Be(session.Server.BaseUrl + "/browse/DEMO-10");
                ((int)sheet.Cells[6, 2].Interior.ColorIndex).Should().Be(2);
                fixture.Ribbon.tbSearch.Text.Should().Be("DEMO-10");
                fixture.Ribbon.btnCreateNew.Visible.Should().BeFalse();
                fixture.Ribbon.sendToJiraButton.Enabled.Should().BeTrue();
            }
        }

        /// <summary>
        /// A required cell left empty stops Create with a message, nothing is made; Cancel then
        /// removes the row and gives the ribbon back.
        /// </summary>
        [Fact]
        public void NewIssueWithoutItsRequiredSummaryIsNotCreatedAndCancelRemovesTheRow()
        {
            using (var session = fixture.LogIn(Headers.Concat(new[] { "Issue Type" }).ToArray(), new[] { "DEMO-2", "SUP-1" }))
            {
                StartNewIssue("Yes").Should().BeEmpty();
                fixture.Edit(6, 7, "Task");

                Dialogs.Answer(() => fixture.Ribbon.btnCreateNew.RaiseClick()).Should().ContainSingle().Which.Should().Contain("Summary is required!");
                fixture.Ribbon.btnCancelCreating.RaiseClick();

                Enumerable.Range(5, 3).Select(r => (string)sheet.Cells[r, 1].Value).Should().Equal("DEMO-2", "SUP-1", "Search url:");
                ((bool)sheet.Rows[5].Hidden).Should().BeFalse();
                fixture.Ribbon.btnCancelCreating.Visible.Should().BeFalse();
                fixture.Ribbon.createNewIssueButton.Enabled.Should().BeTrue();
                new System.Action(() => session.Issue("DEMO-10")).Should().Throw<System.Net.WebException>();
            }
        }

        /// <summary>
        /// Refusing to add a required column starts no new issue.
        /// </summary>
        [Fact]
        public void RefusedRequiredColumnStartsNoIssue()
        {
            using (fixture.LogIn(Headers, new[] { "DEMO-2" }))
            {
                StartNewIssue("No").Should().HaveCount(2).And.Contain(t => t.Contains("Issue is not created!"));

                ((string)sheet.Cells[5, 1].Value).Should().Be("DEMO-2");
                ((string)sheet.Cells[6, 1].Value).Should().Be("Search url:");
                fixture.Ribbon.btnCreateNew.Visible.Should().BeFalse();
            }
        }
    }
}
