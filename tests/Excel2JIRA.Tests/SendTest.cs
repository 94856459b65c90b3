using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using Xunit;
using Forms = System.Windows.Forms;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// Changed cells sent to JIRA through the confirmation form.
    /// </summary>
    [Collection("add-in")]
    public class SendTest
    {
        private readonly AddInFixture fixture;
        private readonly Worksheet sheet;

        public SendTest(AddInFixture fixture)
        {
            this.fixture = fixture;
            sheet = fixture.Sheet;
        }

        /// <summary>
        /// The form lists the changed rows; Send updates the ticked ones (fields, custom fields,
        /// estimate, security level), logs the time spent and refreshes their rows. An unticked row
        /// is not sent.
        /// </summary>
        [Fact]
        public void SendUpdatesTheTickedIssuesAndLogsTheTimeSpent()
        {
            // Column numbers used below: 2 Summary, 3 Priority, 4 Assignee, 5 Original Estimate, 6
            // Time Spent, 7 Security Level, 8 Severity, 9 Due Date, 10 Component/s, 11 Story
            // Points.
            string[] headers = { "Key", "Summary", "Priority", "Assignee", "Original Estimate", "Time Spent", "Security Level", "Severity", "Due Date", "Component/s", "Story Points" };
            using (var session = fixture.LogIn(headers, new[] { "DEMO-2", "DEMO-5", "SUP-1" }))
            {
                fixture.Edit(5, 2, "Login page v2");
                fixture.Edit(5, 3, "Highest");
                fixture.Edit(5, 4, "Anna Doe");
                fixture.Edit(5, 5, "3d");
                fixture.Edit(5, 6, "1d 2h");
                fixture.Edit(5, 7, "Public");
                fixture.Edit(5, 8, "Critical");
                fixture.Edit(6, 9, "12/Mar/24");
                fixture.Edit(6, 10, "Backend,Frontend");
                fixture.Edit(6, 11, "7");
                // SUP-1 (row 7) is changed but left unticked, so its summary on the server must
                // not change.
                fixture.Edit(7, 2, "Not sent");

                fixture.Ribbon.sendToJiraButton.RaiseClick();
                // The confirmation form is reached through Mainframe.confirmationForm, not through
                // Dialogs.Answer.
                ConfirmationForm form = Mainframe.confirmationForm;
                var grid = Dialogs.Find<Forms.DataGridView>(form, "issuesDataGrid");
                // One grid row for each changed sheet row; column 0 is the tick box and column 1
                // is the key.
                grid.Rows.Count.Should().Be(3);
                grid[1, 0].Value.Should().Be("DEMO-2");
                grid[2, 0].Style.BackColor.Should().Be(System.Drawing.Color.Orange);
                // Only DEMO-2 and DEMO-5 are ticked.
                grid[0, 0].Value = grid[0, 1].Value = true;
                Dialogs.Click(form, "sendButton");

                // "3d" is 3 × 8h = 86400 seconds. The typed "1d 2h" (10h) is logged on top of the
                // 1d (8h) already spent, which gives 18h, shown back as "2d 2h".
                JObject demo2 = session.Issue("DEMO-2"), demo5 = session.Issue("DEMO-5");
                ((string)demo2["summary"]).Should().Be("Login page v2");
                ((string)demo2["priority"]["name"]).Should().Be("Highest");
                ((string)demo2["assignee"]["name"]).Should().Be("adoe");
                ((long)demo2["timeoriginalestimate"]).Should().Be(3 * 8 * 3600);
                ((long)demo2["timespent"]).Should().Be(18 * 3600);
                ((string)demo2["security"]["name"]).Should().Be("Public");
                ((string)demo2["customfield_10100"]["value"]).Should().Be("Critical");
                ((string)demo5["duedate"]).Should().Be("2024-03-12");
                ((JArray)demo5["components"]).Should().HaveCount(2);
                ((double)demo5["customfield_10107"]).Should().Be(7);
                ((string)session.Issue("SUP-1")["summary"]).Should().Be("Printer not working");

                ((string)sheet.Cells[5, 6].Value).Should().Be("2d 2h");
                ((int)sheet.Cells[5, 2].Interior.ColorIndex).Should().Be(2);
                ((int)sheet.Cells[7, 2].Interior.ColorIndex).Should().Be(45);
                // The form hides once the send is done.
                form.Visible.Should().BeFalse();
            }
        }

        /// <summary>
        /// An estimate written without spaces counts every part, and a date-time is sent as the
        /// local time typed.
        /// </summary>
        [Fact]
        public void SendKeepsAnEstimateWithoutSpacesAndTheTypedDateTime()
        {
            using (var session = fixture.LogIn(new[] { "Key", "Original Estimate", "Deployed At" }, new[] { "DEMO-2" }))
            {
                // "1d4h" is 8h + 4h = 12h, so each part counts even with no space between them.
                fixture.Edit(5, 2, "1d4h");
                fixture.Edit(5, 3, "05/Mar/21 2:30 PM");

                fixture.Ribbon.sendToJiraButton.RaiseClick();
                var grid = Dialogs.Find<Forms.DataGridView>(Mainframe.confirmationForm, "issuesDataGrid");
                grid[0, 0].Value = true;
                Dialogs.Click(Mainframe.confirmationForm, "sendButton");

                JObject demo2 = session.Issue("DEMO-2");
                ((long)demo2["timeoriginalestimate"]).Should().Be(12 * 3600);
                // Both sides are compared in UTC, so only the moment counts and not the offset the
                // server writes.
                demo2["customfield_10106"].Value<System.DateTime>().ToUniversalTime().Should().Be(new System.DateTime(2021, 3, 5, 14, 30, 0, System.DateTimeKind.Local).ToUniversalTime());
            }
        }
    }
}
