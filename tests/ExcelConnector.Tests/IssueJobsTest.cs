/*
 * Tests of the issue jobs run as a user runs them: ribbon controls, cell edits, selections and the
 * dialogs these open. The abstract IssueSheetTest below supplies the helpers. A test that sends
 * data starts a server of its own, logs in to it and stops it in a finally block. A test that only
 * reads uses the fixture's shared server. Act settles progress dialogs before and after each
 * action and answers its modal forms. Rows and cells are found by issue key and column key through
 * the add-in's location service, so checks keep working when columns move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Api;
using ExcelConnector.Forms;
using ExcelConnector.Services.Interfaces;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using Xunit;
using WinForms = System.Windows.Forms;

namespace ExcelConnector
{
    /// <summary>
    /// The issue jobs as a user runs them on a logged-in sheet (behind the licence check): ribbon
    /// controls, cell edits, selections and the dialogs they open. A test that changes data has a
    /// stand-in server of its own.
    /// </summary>
    [Collection("AddIn")]
    public class IssueJobsTest : IssueSheetTest
    {
        public IssueJobsTest(AddInFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void NewIssueRowComesFromTheProjectBoxWithItsTypeAndParentAndANewSheetCanBeCancelled()
        {
            LogIn();
            // Typing part of a name filters the project box. The test expects the single match to
            // become the box's text.
            Act(() => Ribbon.cbProject.RaiseTextChanged("Dem"));
            Ribbon.cbProject.Items.Select(item => item.Label).Should().Equal("<< show all >>", "Demo Project (DEMO)");
            Ribbon.cbProject.Text.Should().Be("Demo Project (DEMO)");

            int row = NewIssueRow();
            // "%" is the key the new row holds until a send gives it a real key (the send test
            // expects "DEMO-10" in its place).
            Value(row, "issueKey").Should().Be("%");
            Color(row, "issueKey").Should().Be(35);
            Value(row, "project").Should().Be("Demo Project");
            Value(row, "issuetype").Should().Be("Epic");
            // A non-empty Formula1 means the priority cell carries a list validation to pick from.
            Cell(row, "priority").Validation.Formula1.Should().NotBeNullOrEmpty();
            Ribbon.issueTab.Label.Should().Be(Translations.translate.SingleIssueActionsNewIssue);

            // Choosing Sub-task shows the parent box. The text typed into that box is written into
            // the row's parent cell.
            Act(() => Ribbon.issueTypeSelect.RaiseSelectionChanged(Ribbon.issueTypeSelect.Items.Single(item => item.Label == "Sub-task")));
            Ribbon.issueParentProvide.Visible.Should().BeTrue();
            Act(() => Ribbon.issueParentProvide.RaiseTextChanged("DEMO-5"));
            Value(row, "issuetype").Should().Be("Sub-task");
            Value(row, "parent").Should().Be("DEMO-5");

            Workbook book = fixture.Application.ActiveWorkbook;
            int sheets = book.Worksheets.Count;
            // Cancelling removes the new-issue sheet, so the count drops by one. The service's
            // active sheet must then be Excel's active sheet, or later jobs would act on the
            // removed one.
            Act(() => Ribbon.btnCancelCreating.RaiseClick());
            book.Worksheets.Count.Should().Be(sheets - 1);
            AddInFixture.Get<IActiveSheetService>().Sheet.Should().BeSameAs(fixture.Application.ActiveSheet);
        }

        [Fact]
        public void EditedCellsColourTheirRowsAndAreCheckedMergedAndFollowedByTheirIssueType()
        {
            // Nothing is sent here, so the fixture's shared server is enough.
            LogInWithIssues(fixture.Server);
            int bug = Row("DEMO-5");
            // One edit colours the row's other cells with index 36 and the edited cell with 40, as
            // the next three checks expect.
            Edit(bug, "summary", "Crash on save!");
            Color(bug, "issueKey").Should().Be(36);
            Color(bug, "summary").Should().Be(40);
            Color(bug, "description").Should().Be(36);
            // A project name the server does not know gives that cell index 3.
            Edit(bug, "project", "No such project");
            Color(bug, "project").Should().Be(3);

            // This field's edit toggles the typed value in a comma-separated list: "Linux" added
            // to "Windows" gives "Windows, Linux", and typing "Windows" again removes it, leaving
            // "Linux".
            Edit(bug, "customfield_10101", "Linux");
            Value(bug, "customfield_10101").Should().Be("Windows, Linux");
            Edit(bug, "customfield_10101", "Windows");
            Value(bug, "customfield_10101").Should().Be("Linux");

            int task = Row("DEMO-8");
            // As a sub-task, the row's parent cell is coloured 50. Back as a Task, the parent is
            // cleared, and an emptied issue type is marked 3.
            Edit(task, "issuetype", "Sub-task");
            Color(task, "parent").Should().Be(50);
            Edit(task, "parent", "DEMO-5");
            Edit(task, "issuetype", "Task");
            Value(task, "parent").Should().BeNullOrEmpty();
            Edit(task, "issuetype", null);
            Color(task, "issuetype").Should().Be(3);

            // A new row's issue type is its own: the selected sub-task keeps its parent.
            Select(Row("DEMO-9"), "summary");
            int row = NewIssueRow();
            Value(Row("DEMO-9"), "parent").Should().Be("DEMO-5");
            Edit(row, "summary", "New one");
            // The new row is an Epic, so besides the summary its epic name cell is coloured 50.
            // Priority and status get 35 and 15, and the reporter is filled with the logged-in
            // user.
            Color(row, "summary").Should().Be(50);
            Color(row, "customfield_10113").Should().Be(50, "an epic needs its name");
            Color(row, "priority").Should().Be(35);
            Color(row, "status").Should().Be(15);
            Value(row, "reporter").Should().Be("admin");
        }

        [Fact]
        public void SendCreatesNewRowsAndUpdatesChangedOnesWithSprintRemovalAndSubTaskConversion()
        {
            // A server of its own keeps this test's changes away from the shared server that the
            // other tests read.
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                int row = NewIssueRow();
                Edit(row, "issuetype", "Task");
                Edit(row, "summary", "Created from the sheet");
                int bug = Row("DEMO-5");
                Edit(bug, "summary", "Crash on save!");
                Edit(bug, "customfield_10111", null);
                int task = Row("DEMO-8");
                Edit(task, "issuetype", "Sub-task");
                Edit(task, "parent", "DEMO-5");
                int subTask = Row("DEMO-9");
                Edit(subTask, "issuetype", "Task");
                Edit(subTask, "parent", null);

                // Yes answers the confirmation; exactly one dialog is expected during the whole
                // send.
                var seen = Act(() => Ribbon.sendToJiraButton.RaiseClick(), Yes);

                seen.Should().ContainSingle().Which.Should().Contain(Translations.translate.Confirmation);
                Value(row, "issueKey").Should().Be("DEMO-10");
                Value(row, "summary").Should().Be("Created from the sheet");
                Value(Row("DEMO-5"), "summary").Should().Be("Crash on save!");
                Value(Row("DEMO-5"), "customfield_10111").Should().BeNullOrEmpty();
                // After a successful send the row no longer carries the edit colour 36.
                Color(Row("DEMO-5"), "issueKey").Should().NotBe(36);
                Value(Row("DEMO-8"), "issuetype").Should().Be("Sub-task");
                Value(Row("DEMO-8"), "parent").Should().Be("DEMO-5");
                Value(Row("DEMO-9"), "issuetype").Should().Be("Task");
                Value(Row("DEMO-9"), "parent").Should().BeNullOrEmpty();
            }
            finally
            {
                // Stopped in finally, so a failed assertion still shuts the server down.
                server.Stop();
            }
        }

        [Fact]
        public void ARowMissingARequiredFieldIsMarkedAndNotSentAndTheSelectedIssueIsSentAlone()
        {
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                int row = NewIssueRow();
                Edit(row, "issuetype", "Task");
                Edit(row, "priority", "High");
                // With the summary missing, the send shows a single message, marks the summary
                // cell 3 and creates nothing, so the key stays "%".
                var seen = Act(() => Ribbon.sendToJiraButton.RaiseClick(), Yes);
                seen.Should().ContainSingle().Which.Should().Contain(Translations.translate.IssueUtilsFillRedCells);
                Color(row, "summary").Should().Be(3);
                Value(row, "issueKey").Should().Be("%");

                Edit(row, "summary", "Sent alone");
                Edit(Row("DEMO-5"), "summary", "Not sent");
                // With only the new row selected, the single-issue send sends just that row.
                // DEMO-5 keeps colour 36, and the server still has its old summary.
                Select(row, "summary");
                Act(() => Ribbon.sendSingleIssueToJIRA.RaiseClick(), Yes);
                Value(row, "issueKey").Should().Be("DEMO-10");
                Value(row, "priority").Should().Be("High");
                Color(Row("DEMO-5"), "issueKey").Should().Be(36);
                Search("key = DEMO-5").Single()["fields"]["summary"].ToString().Should().Be("Crash on save");
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedIssuesAndTheirSubTasksFromJiraAndTheSheet()
        {
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                // A range over two rows selects both issues. The test expects DEMO-3 and DEMO-4 to
                // go with them.
                Sheet.UserSelect(Sheet.Range[Cell(Row("DEMO-1"), "summary"), Cell(Row("DEMO-2"), "summary")]);
                // Answered No, nothing is deleted (and its unshown progress dialog holds nothing up).
                Act(() => Ribbon.deleteMultipleIssuesFromJiraButton.RaiseClick(), form => Dialogs.Press(form, "No")).Should().ContainSingle();
                // Row gives -1 for a key no longer in the sheet, so a positive number means the
                // row is still there.
                Row("DEMO-1").Should().BePositive();
                var seen = Act(() => Ribbon.deleteMultipleIssuesFromJiraButton.RaiseClick(), Yes);

                seen.Should().ContainSingle();
                new[] { "DEMO-1", "DEMO-2", "DEMO-3", "DEMO-4" }.Select(Row).Should().OnlyContain(r => r == -1);
                Row("DEMO-5").Should().BePositive();
                Search("project = DEMO").Select(issue => (string)issue["key"]).Should().NotContain(new[] { "DEMO-1", "DEMO-2", "DEMO-3", "DEMO-4" }).And.Contain("DEMO-5");

                // A delete the server refuses (the issue is gone already) is reported, and later
                // edits are still tracked.
                AddInFixture.Get<IApiFacade>().Delete("DEMO-7");
                Select(Row("DEMO-7"), "summary");
                // Only the last dialog seen is checked for the server's "NotFound" answer.
                Act(() => Ribbon.deleteMultipleIssuesFromJiraButton.RaiseClick(), Yes).Last().Should().Contain("NotFound");
                Edit(Row("DEMO-8"), "summary", "Changed");
                // Colour 36 after the failed delete shows the sheet still reacts to edits.
                Color(Row("DEMO-8"), "issueKey").Should().Be(36);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void IssueTabFollowsTheSelectedRowAndSendsTheChosenAssigneeAndReporter()
        {
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                int story = Row("DEMO-2");
                Select(story, "summary");

                Ribbon.issueTab.Visible.Should().BeTrue();
                // The issue tab follows the selected row: its label ends with the key, the state
                // label with the status, and the drop-down lists that status's transitions.
                Ribbon.issueTab.Label.Should().EndWith("DEMO-2");
                Ribbon.CurrentStateLabel.Label.Should().EndWith("In Progress");
                Ribbon.selectStateDropdown.Items.Select(item => item.Label).Should().Equal("", "Done", "Stop Progress");
                Ribbon.assigneSelect.Text.Should().Be("John Smith [jsmith]");
                // The assignee box shows "Name [user]". The cell receives only the user name, so
                // choosing "Anna Doe [adoe]" writes "adoe". Typing "john" is expected to resolve
                // to "jsmith".
                Act(() => Ribbon.assigneSelect.RaiseTextChanged("Anna Doe [adoe]"));
                Act(() => Ribbon.reporterSelect.RaiseTextChanged("john"));
                Value(story, "assignee").Should().Be("adoe");
                Value(story, "reporter").Should().Be("jsmith");
                Color(story, "issueKey").Should().Be(36);

                Select(Row("DEMO-5"), "summary");
                Ribbon.issueTab.Label.Should().EndWith("DEMO-5");
                // Row 2 lies above the issue rows, so selecting a cell there hides the issue tab.
                Sheet.UserSelect(Cell(2, "summary"));
                Ribbon.issueTab.Visible.Should().BeFalse();

                Select(story, "summary");
                Act(() => Ribbon.sendSingleIssueToJIRA.RaiseClick(), Yes);
                // Search turns each field into its viewable text, so assignee and reporter compare
                // as plain user names.
                var fields = Search("key = DEMO-2").Single()["fields"];
                fields["assignee"].ToString().Should().Be("adoe");
                fields["reporter"].ToString().Should().Be("jsmith");
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void StateDropDownRunsTheTransitionAndAsksForItsFields()
        {
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                Select(Row("DEMO-5"), "summary");
                // Start Progress needs no fields, and its confirmation is answered Yes.
                Act(() => Ribbon.selectStateDropdown.RaiseSelectionChanged(Ribbon.selectStateDropdown.Items.Single(item => item.Label == "Start Progress")), Yes);
                Value(Row("DEMO-5"), "status").Should().Be("In Progress");

                // Done opens a TransitionForm with two combo boxes; the first lists resolutions.
                // Every other form that shows up is answered Yes.
                var seen = Act(() => Ribbon.selectStateDropdown.RaiseSelectionChanged(Ribbon.selectStateDropdown.Items.Single(item => item.Label == "Done")), form =>
                {
                    if (!(form is TransitionForm))
                    {
                        return Yes(form);
                    }
                    var boxes = Controls(form).OfType<WinForms.ComboBox>().ToList();
                    boxes.Should().HaveCount(2);
                    boxes[0].Items.Cast<string>().Should().Contain("Won't Do");
                    boxes[0].Text = "Won't Do";
                    Click(form, "doButton");
                    return true;
                });

                // Each seen text starts with the form's type name, so this finds the transition
                // form among the dialogs seen.
                seen.Should().Contain(text => text.StartsWith("TransitionForm"));
                Value(Row("DEMO-5"), "status").Should().Be("Done");
                Value(Row("DEMO-5"), "resolution").Should().Be("Won't Do");
                Ribbon.selectStateDropdown.Items.Select(item => item.Label).Should().Contain("Reopen");
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void WorkIsLoggedOnTheSelectedIssueOrOnSeveralAndItsWorklogsAreShown()
        {
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                var api = AddInFixture.Get<IApiFacade>();
                Select(Row("DEMO-5"), "summary");
                Act(() => Ribbon.addWorkLogButton.RaiseClick(), form => LogWork(form, "2h"));
                Sheet.UserSelect(Sheet.Range[Cell(Row("DEMO-1"), "summary"), Cell(Row("DEMO-2"), "summary")]);
                // The multiple-issue log adds one worklog to each selected issue. DEMO-2's count
                // of 3 therefore includes worklogs it already had on the server.
                Act(() => Ribbon.addMultipleWorkLogButton.RaiseClick(), form => LogWork(form, "1h"));

                api.GetWorkLog("DEMO-5").Worklogs.Select(worklog => worklog.TimeSpent).Should().Equal("2h");
                api.GetWorkLog("DEMO-1").Worklogs.Should().HaveCount(1);
                api.GetWorkLog("DEMO-2").Worklogs.Should().HaveCount(3);

                Select(Row("DEMO-5"), "summary");
                // Raised without Act: the worklog view stays open, so the test reads it from the
                // open forms, closes it and pumps messages itself.
                Ribbon.viewWorkLogButton.RaiseClick();
                var view = Dialogs.Forms().OfType<ViewLogWork>().Single();
                view.IssueWorklogs.Worklogs.Should().HaveCount(1);
                view.Close();
                WinForms.Application.DoEvents();
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void CommentsAreShownFromTheButtonAndByDoubleClickingACommentCellAndOneIsAdded()
        {
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                int bug = Row("DEMO-5");
                Select(bug, "summary");
                // Act answers only modal forms, so the comments form stays open for the test to
                // read and use.
                Act(() => Ribbon.viewCommentBtn.RaiseClick());
                var form = Dialogs.Forms().OfType<ViewCommentsForm>().Single();
                var list = Controls(form).OfType<WinForms.TextBox>().Single(box => box.Name == "commentsTextBox");
                // The absence of "{0}" shows that the comment texts were formatted before being
                // shown.
                list.Text.Should().Contain("Happens every time.").And.Contain("I can reproduce it.").And.NotContain("{0}");
                Controls(form).OfType<WinForms.TextBox>().Single(box => box.Name == "newCommentTextBox").Text = "Fixed in the next build.";
                Click(form, "sendButton");
                list.Text.Should().Contain("Fixed in the next build.");
                form.Close();
                WinForms.Application.DoEvents();
                AddInFixture.Get<IApiFacade>().GetComments("DEMO-5").Select(comment => comment.Body).Should().Contain("Fixed in the next build.");

                // The double-click is expected to be taken only on a comment cell; on a summary
                // cell it returns false.
                Sheet.UserDoubleClick(Cell(bug, "comment")).Should().BeTrue();
                form = Dialogs.Forms().OfType<ViewCommentsForm>().Single();
                Controls(form).OfType<WinForms.TextBox>().Single(box => box.Name == "commentsTextBox").Text.Should().Contain("Fixed in the next build.");
                form.Close();
                WinForms.Application.DoEvents();
                Sheet.UserDoubleClick(Cell(bug, "summary")).Should().BeFalse();
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void DatePickerWritesTheDateOrDateTimeOfTheSelectedCellAndSendSendsThem()
        {
            var server = StartServer();
            try
            {
                LogInWithIssues(server);
                int story = Row("DEMO-2");
                // Each pair is a column and its expected text. The same picker value, 2025-01-02
                // 03:04, gives only the date in the due date column and the date and time in the
                // other column.
                foreach (var field in new[] { ("duedate", "2025-01-02"), ("customfield_10106", "2025-01-02 03:04:00") })
                {
                    Select(story, field.Item1);
                    Ribbon.dateGroup.Visible.Should().BeTrue();
                    WinForms.Form picker = null;
                    Act(() => Ribbon.dateBtn.RaiseClick(), form =>
                    {
                        picker = form;
                        Controls(form).OfType<WinForms.DateTimePicker>().Single().Value = new DateTime(2025, 1, 2, 3, 4, 0);
                        Click(form, "confirmButton");
                        return true;
                    });
                    // Disposed at once (its date picker's timers would otherwise outlive it under Mono).
                    picker.Dispose();
                    Value(story, field.Item1).Should().Be(field.Item2);
                    Color(story, field.Item1).Should().Be(40);
                }
                Select(story, "summary");
                Ribbon.dateGroup.Visible.Should().BeFalse();

                Act(() => Ribbon.sendToJiraButton.RaiseClick(), Yes);
                // As JIRA keeps them (the date-time is sent in this machine's zone).
                var fields = AddInFixture.Get<IApiFacade>().RequestData<JObject>("/rest/api/2/issue/DEMO-2", null)["fields"];
                fields["duedate"].ToString().Should().Be("2025-01-02");
                // Both sides are turned to UTC, so whatever zone offset the server returns, only
                // the instant is compared.
                fields["customfield_10106"].Value<DateTime>().ToUniversalTime().Should().Be(new DateTime(2025, 1, 2, 3, 4, 0).ToUniversalTime());
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void LoginShowsTheNewVersionNoticeOnlyWhenTheWikiListsANewerInstaller()
        {
            // Before the attachment is added, the wiki lists no newer installer, so the first
            // login must show no update notice.
            LogIn().Should().NotContain(text => text.StartsWith(nameof(VersionUpdateNotification)));
            var attachments = (JArray)Data(fixture.Server, "wiki")[0]["attachments"];
            // An installer titled with version 3.7.0 is newer than the add-in's 3.6.10, so the
            // next login finds an update. The end-of-life notice comes with every login.
            attachments.Add(new JObject { ["id"] = "att102", ["title"] = "add-in-3.7.0.msi", ["createdDate"] = "2023-01-10T00:00:00.000Z" });
            try
            {
                var seen = LogIn();
                seen.Should().Contain(text => text.StartsWith(nameof(VersionUpdateNotification)));
                seen.Should().Contain(text => text.StartsWith(nameof(EndOfLife)));
            }
            finally
            {
                // Removed in finally, so the shared server's wiki is back as it was for the other
                // tests.
                attachments.RemoveAt(attachments.Count - 1);
            }
        }
    }

    /// <summary>
    /// A user's acts on the issue rows of a logged-in sheet, found by issue key and column key.
    /// </summary>
    public abstract class IssueSheetTest
    {
        protected readonly AddInFixture fixture;

        protected IssueSheetTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        protected JIRARibbon Ribbon => fixture.Ribbon;

        protected Worksheet Sheet => fixture.Sheet;

        protected static JiraServer.Server StartServer()
        {
            var server = new JiraServer.Server(port: 0);
            server.Start();
            return server;
        }

        /// <summary>A list of the stand-in's in-memory data (internal to it).</summary>
        protected static JArray Data(JiraServer.Server server, string list)
        {
            // Reads the server's private Data field and calls its List method by reflection,
            // returning the live list, so changes to it reach the server.
            object data = typeof(JiraServer.Server).GetField("Data", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
            return (JArray)data.GetType().GetMethod("List").Invoke(data, new object[] { list });
        }

        /// <summary>fixture.LogIn (settled after, as Dialogs.Answer is).</summary>
        protected List<string> LogIn(JiraServer.Server server = null, string user = "admin")
        {
            try
            {
                // The user name also serves as the password.
                return fixture.LogIn(server, user, user);
            }
            catch (InvalidOperationException)
            {
                // Mono's ShowDialog walks the open forms while a progress dialog of another thread
                // leaves them: once more.
                Dialogs.Settle();
                // Only one retry is made: a second failure propagates to the test.
                return fixture.LogIn(server, user, user);
            }
        }

        protected void LogInWithIssues(JiraServer.Server server)
        {
            LogIn(server);
            // Ordered by key, so the sheet's rows follow key order.
            fixture.GetResults("project = DEMO ORDER BY key");
        }

        /// <summary>
        /// Dialogs.Answer (settled after), settled before too.
        /// </summary>
        protected static List<string> Act(Action action, Func<WinForms.Form, bool> answer = null)
        {
            // Settling first lets progress dialogs from the previous action close before this one
            // opens its forms.
            Dialogs.Settle();
            return Dialogs.Answer(action, answer);
        }

        /// <summary>A new-issue row of the project in the project box; it is selected.</summary>
        protected int NewIssueRow()
        {
            // The project box is set first, so the new row belongs to the Demo project whatever
            // was typed there before.
            Act(() => Ribbon.cbProject.RaiseTextChanged("Demo"));
            Act(() => Ribbon.createNewIssueButton.RaiseClick());
            // After the create button, the active cell is in the new row.
            int row = fixture.Application.ActiveCell.Row;
            Select(row, "summary");
            return row;
        }

        /// <summary>
        /// Returns -1 when the key is not in the sheet, which the delete test relies on.
        /// </summary>
        protected static int Row(string key) => AddInFixture.Get<ILocationService>().GetRowNumberByIssueKey(key);

        /// <summary>
        /// The column index comes from the header key, so a cell is found even after its column has
        /// been moved.
        /// </summary>
        protected Range Cell(int row, string column) => Sheet.Cells[row, AddInFixture.Get<ILocationService>().GetIndexOfColumnByHeader(column)];

        /// <summary>
        /// Convert.ToString gives an empty string for an empty cell, which is why checks on cleared
        /// cells use BeNullOrEmpty.
        /// </summary>
        protected string Value(int row, string column) => Convert.ToString(Cell(row, column).Value);

        protected int Color(int row, string column) => (int)Cell(row, column).Interior.ColorIndex;

        protected void Select(int row, string column) => Act(() => Sheet.UserSelect(Cell(row, column)));

        /// <summary>The user selects the cell and types the value (or picks it from the cell's list).</summary>
        protected void Edit(int row, string column, string value)
        {
            // Selecting first runs the add-in's selection handling, as a user's click would,
            // before the value is typed.
            Select(row, column);
            Act(() => Sheet.UserEdit(Cell(row, column), value));
        }

        protected static List<JToken> Search(string jql)
        {
            // Each issue becomes a JSON object with its key and a map of field keys to their
            // viewable text.
            return AddInFixture.Get<IApiFacade>().GetIssuesFromJql(jql).Select(issue => (JToken)JObject.FromObject(new { key = issue.Key, fields = issue.Fields.ToDictionary(field => field.Key, field => field.Value.ViewableContent) })).ToList();
        }

        /// <summary>
        /// Returns false when the form has no Yes button, and Dialogs.Answer then closes that form.
        /// </summary>
        protected static bool Yes(WinForms.Form form) => Dialogs.Press(form, "Yes");

        /// <summary>
        /// Returns true because the log button's click is expected to close the form.
        /// </summary>
        protected static bool LogWork(WinForms.Form form, string timeSpent)
        {
            Controls(form).OfType<WinForms.TextBox>().Single(box => box.Name == "timeSpentTextBox").Text = timeSpent;
            Click(form, "logButton");
            return true;
        }

        /// <summary>
        /// Clicks a button of a form as the mouse does: the button takes the focus first, so that a
        /// text box gives up Mono's caret (which otherwise outlives the form; see Dialogs.Press).
        /// </summary>
        protected static void Click(WinForms.Form form, string button)
        {
            // The button is matched by control name, not by shown text as in Dialogs.Press, and
            // Single fails if no button or more than one has that name.
            WinForms.Button control = Controls(form).OfType<WinForms.Button>().Single(b => b.Name == button);
            control.Focus();
            control.PerformClick();
        }

        protected static IEnumerable<WinForms.Control> Controls(WinForms.Control control)
        {
            // Walks the control tree depth first, each control before its children, so controls
            // nested in panels or group boxes are found too.
            return control.Controls.Cast<WinForms.Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
        }
    }
}
