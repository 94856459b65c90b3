using System.Linq;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using Xunit;
using Forms = System.Windows.Forms;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// A user's edit of an issue cell, through the sheet events the add-in hooks at
    /// start.
    /// </summary>
    [Collection("add-in")]
    public class SheetEditTest
    {
        private static readonly string[] Headers = { "Key", "Summary", "Status", "Time Spent" };

        private readonly AddInFixture fixture;
        private readonly Worksheet sheet;

        public SheetEditTest(AddInFixture fixture)
        {
            this.fixture = fixture;
            sheet = fixture.Sheet;
        }

        /// <summary>
        /// An edit that changes the value marks its cell with ColorIndex 45 in bold and the key
        /// cell with 44. Typing back the server's value ("Crash on save") clears the mark, and row
        /// 7, below the issues, is never marked.
        /// </summary>
        [Fact]
        public void EditThatChangesTheValueMarksTheRow()
        {
            using (fixture.LogIn(Headers, new[] { "DEMO-5", "SUP-1" }))
            {
                fixture.Edit(6, 2, "Changed summary");

                ((int)sheet.Cells[6, 2].Interior.ColorIndex).Should().Be(45);
                ((int)sheet.Cells[6, 1].Interior.ColorIndex).Should().Be(44);
                ((bool)sheet.Cells[6, 2].Font.Bold).Should().BeTrue();

                fixture.Edit(5, 2, "Crash on save");
                fixture.Edit(7, 2, "Below the issues");

                ((int)sheet.Cells[5, 2].Interior.ColorIndex).Should().Be(2);
                ((int)sheet.Cells[7, 2].Interior.ColorIndex).Should().NotBe(45);
            }
        }

        /// <summary>
        /// A time that does not parse is refused with a message, and the cell gets back SUP-2's
        /// "30m" unmarked.
        /// </summary>
        [Fact]
        public void TimeThatIsNoEstimateIsTakenBack()
        {
            using (fixture.LogIn(Headers, new[] { "SUP-2" }))
            {
                var seen = Dialogs.Answer(() => fixture.Edit(5, 4, "soon"));

                seen.Should().ContainSingle().Which.Should().Contain("\"soon\" is not a valid time.");
                ((string)sheet.Cells[5, 4].Value).Should().Be("30m");
                ((int)sheet.Cells[5, 4].Interior.ColorIndex).Should().Be(2);
            }
        }

        /// <summary>
        /// A status whose transition has no screen is applied at once and the row read again.
        /// </summary>
        [Fact]
        public void NewStatusWithoutScreenIsAppliedAtOnce()
        {
            using (var session = fixture.LogIn(Headers, new[] { "DEMO-5" }))
            {
                // No dialog shows, because this transition has no screen.
                Dialogs.Answer(() => fixture.Edit(5, 3, "In Progress")).Should().BeEmpty();

                ((string)session.Issue("DEMO-5")["status"]["name"]).Should().Be("In Progress");
                ((string)sheet.Cells[5, 3].Value).Should().Be("In Progress");
                ((int)sheet.Cells[5, 3].Interior.ColorIndex).Should().Be(2);
            }
        }

        /// <summary>
        /// A status that no transition reaches, or a cleared status, changes nothing on the server
        /// and the row shows the issue's status again.
        /// </summary>
        [Fact]
        public void StatusWithoutTransitionIsTakenBack()
        {
            using (var session = fixture.LogIn(Headers, new[] { "DEMO-5" }))
            {
                // Both an unreachable status and an empty cell leave the server at "To Do" and put
                // "To Do" back in the cell.
                foreach (string status in new[] { "Closed", "" })
                {
                    Dialogs.Answer(() => fixture.Edit(5, 3, status)).Should().BeEmpty();

                    ((string)session.Issue("DEMO-5")["status"]["name"]).Should().Be("To Do");
                    ((string)sheet.Cells[5, 3].Value).Should().Be("To Do");
                }
            }
        }

        /// <summary>
        /// A status whose transition has a screen opens the change-status form (F2): its fields and
        /// the comment go with the transition.
        /// </summary>
        [Fact]
        public void NewStatusWithScreenRunsTheTransitionFromTheForm()
        {
            using (var session = fixture.LogIn(Headers, new[] { "DEMO-5" }))
            {
                // The list is read inside the handler, while the form is still open.
                string[] assignees = null;
                var seen = Dialogs.Answer(() => fixture.Edit(5, 3, "Done"), form =>
                {
                    var assignee = Dialogs.Find<Forms.ComboBox>(form, "assignee");
                    assignees = assignee.Items.Cast<string>().ToArray();
                    assignee.Text = "jsmith";
                    Dialogs.Find<Forms.ComboBox>(form, "resolution").Text = "Won't Do";
                    Dialogs.Find<Forms.TextBox>(form, "tbComment").Text = "Cannot reproduce.";
                    Dialogs.Click(form, "confirmButton");
                    return true;
                });

                // The one dialog's text starts with the target status, followed by its fields.
                seen.Should().ContainSingle().Which.Should().StartWith("Done | Resolution");
                // The assignee list keeps the server's order.
                assignees.Should().Equal("admin", "jsmith", "adoe");
                JObject issue = session.Issue("DEMO-5");
                ((string)issue["status"]["name"]).Should().Be("Done");
                ((string)issue["resolution"]["name"]).Should().Be("Won't Do");
                ((string)issue["assignee"]["name"]).Should().Be("jsmith");
                ((string)issue["comment"]["comments"].Last["body"]).Should().Be("Cannot reproduce.");
                ((string)sheet.Cells[5, 3].Value).Should().Be("Done");
            }
        }
    }
}
