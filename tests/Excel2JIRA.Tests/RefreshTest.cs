using System.Globalization;
using System.Linq;
using System.Net;
using Excel2JIRA.Properties;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;
using Forms = System.Windows.Forms;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// The sheet, or the selected rows, read again from JIRA, with sub-tasks or without.
    /// </summary>
    [Collection("add-in")]
    public class RefreshTest
    {
        private static readonly string[] Headers = { "Key", "Summary", "Status", "Time Spent" };

        private readonly AddInFixture fixture;
        private readonly Worksheet sheet;

        public RefreshTest(AddInFixture fixture)
        {
            this.fixture = fixture;
            sheet = fixture.Sheet;
        }

        /// <summary>
        /// After the connection prompt (told not to ask again), the edited rows get JIRA's values back
        /// and are white again.
        /// </summary>
        [Fact]
        public void RefreshSheetAfterThePromptRestoresJirasValues()
        {
            using (fixture.LogIn(Headers, new[] { "DEMO-2", "DEMO-5" }))
            {
                fixture.Edit(5, 2, "Edited");
                fixture.Edit(6, 4, "3h");
                Settings.Default.SkipInternetConnMessage = false;

                var seen = Dialogs.Answer(() => fixture.Ribbon.refreshSheetButton.RaiseClick(), form =>
                {
                    Dialogs.Find<Forms.CheckBox>(form, "cbSkipMessage").Checked = true;
                    Dialogs.Click(form, "okButton");
                    return true;
                });

                seen.Should().ContainSingle().Which.Should().Contain("To refresh sheet, you need Internet connection.");
                Settings.Default.SkipInternetConnMessage.Should().BeTrue();
                ((string)sheet.Cells[5, 2].Value).Should().Be("Login page");
                ((object)sheet.Cells[6, 4].Value).Should().BeNull();
                ((int)sheet.Cells[5, 2].Interior.ColorIndex).Should().Be(2);
                ((int)sheet.Cells[6, 1].Interior.ColorIndex).Should().Be(2);
            }
        }

        /// <summary>
        /// Only the rows of the selection are read again, but a row whose key is empty; a number is read
        /// in the regional format, whatever the language of the UI.
        /// </summary>
        [Fact]
        public void RefreshSelectedReadsOnlyTheSelectedRows()
        {
            using (var session = fixture.LogIn(Headers.Concat(new[] { "Story Points" }).ToArray(), new[] { "DEMO-2", "DEMO-5", "SUP-1", "DEMO-7" }))
            {
                var client = new WebClient();
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + AddInFixture.Credentials;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString(session.Server.BaseUrl + "/rest/api/2/issue/DEMO-7", "PUT", "{\"fields\":{\"customfield_10107\":2.5}}");
                fixture.Edit(5, 2, "Kept");
                fixture.Edit(6, 2, "Refreshed");
                fixture.Application.EnableEvents = false;
                sheet.Cells[7, 1].Value = null;
                fixture.Application.EnableEvents = true;
                sheet.UserSelect(sheet.Range[sheet.Cells[6, 2], sheet.Cells[8, 3]]);
                CultureInfo language = CultureInfo.CurrentUICulture, format = CultureInfo.CurrentCulture;
                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                try
                {
                    Dialogs.Answer(() => fixture.Ribbon.btnRefreshSelected.RaiseClick()).Should().BeEmpty();
                }
                finally
                {
                    CultureInfo.CurrentUICulture = language;
                    CultureInfo.CurrentCulture = format;
                }

                ((string)sheet.Cells[5, 2].Value).Should().Be("Kept");
                ((string)sheet.Cells[6, 2].Value).Should().Be("Crash on save");
                ((int)sheet.Cells[6, 2].Interior.ColorIndex).Should().Be(2);
                ((double)sheet.Cells[8, 5].Value).Should().Be(2.5);
            }
        }

        /// <summary>
        /// With sub-tasks shown, a refresh puts each issue's sub-tasks, linked, in rows below it; a second
        /// refresh keeps each issue once.
        /// </summary>
        [Fact]
        public void RefreshWithSubtasksAddsTheirRows()
        {
            using (var session = fixture.LogIn(Headers, new[] { "DEMO-2", "SUP-1" }))
            {
                fixture.Ribbon.cbSubtasks.RaiseClick();
                Settings.Default.ShowSubtasks.Should().BeTrue();
                for (var refresh = 0; refresh < 2; refresh++)
                {
                    fixture.Ribbon.refreshSheetButton.RaiseClick();

                    Enumerable.Range(5, 5).Select(r => (string)sheet.Cells[r, 1].Value).Should().Equal("DEMO-2", "DEMO-3", "DEMO-4", "SUP-1", "Search url:");
                    ((string)sheet.Cells[7, 2].Value).Should().Be("Implement validation");
                    ((string)sheet.Cells[6, 1].Hyperlinks[1].Address).Should().Be(session.Server.BaseUrl + "/browse/DEMO-3");
                }
            }
        }

        /// <summary>
        /// A refresh that fails (JIRA is gone) is reported in the summary, as ERROR7.
        /// </summary>
        [Fact]
        public void FailedRefreshIsReported()
        {
            using (var session = fixture.LogIn(Headers, new[] { "DEMO-2" }))
            {
                session.Server.Stop();

                var seen = Dialogs.Answer(() => fixture.Ribbon.refreshSheetButton.RaiseClick());

                seen.Should().ContainSingle().Which.Should().Contain("ERROR7:");
            }
        }
    }
}
