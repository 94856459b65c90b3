/*
 * Drives the login button, the login form and log-out through the ribbon, against the fixture's
 * server and a second server in cloud mode. LoginForm returns a dialog handler that fills and
 * submits only a LoginForm and reports whether it handled the dialog. The tests cover refused
 * credentials and licences, a connection error, closing the form, and a refused second login. They
 * also check what a successful login prepares on the sheet and ribbon, logging in a second sheet,
 * and logging out then starting offline.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ExcelConnector.Forms;
using ExcelConnector.Translations;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace ExcelConnector
{
    [Collection("AddIn")]
    public class LoginTest
    {
        private readonly AddInFixture fixture;

        public LoginTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        private JIRARibbon Ribbon => fixture.Ribbon;

        /// <summary>Answers the login form with the address and credentials, as a user types them.</summary>
        private static Func<Form, bool> LoginForm(string url, string user, string password)
        {
            return form =>
            {
                // Returning false for any other form tells the caller that this handler did not
                // answer it.
                if (!(form is LoginForm))
                {
                    return false;
                }
                // Passing null keeps whatever address the form already shows, which the EC-sheet
                // case needs because there the box is filled and read-only.
                form.Controls["urlTextBox"].Text = url ?? form.Controls["urlTextBox"].Text;
                form.Controls["usernameTextBox"].Text = user;
                form.Controls["passwordTextBox"].Text = password;
                return Dialogs.Press(form, "Login");
            };
        }

        [Fact]
        public void LoginChecksConnectionAndCredentialsThenShowsTheRefusedLicenceAndStaysLoggedOut()
        {
            fixture.LogOutAll();
            // The spaces around the address and the trailing slash still lead to the server, as
            // the credential message that comes back shows.
            string url = " " + fixture.Server.BaseUrl + "/ ";

            // Each try yields two dialog texts: the login form itself and the message shown after
            // it.
            Dialogs.Answer(() => Ribbon.loginButton.RaiseClick(), LoginForm(url, "admin", "wrong"))
                .Should().HaveCount(2).And.Contain(text => text.Contains(translate.LoginFailedBadCredits));
            // Tried again, as a user would: each try gets its answer (the connection check frees its connection).
            for (int attempt = 0; attempt < 2; attempt++)
            {
                // Both tries with valid credentials must get through to the licence check, whose
                // message carries the server's own refusal text.
                Dialogs.Answer(() => Ribbon.loginButton.RaiseClick(), LoginForm(url, "admin", "admin"))
                    .Should().HaveCount(2).And.Contain(text => text.StartsWith("MessageBoxForm: " + translate.JiraFascadeLicenseError)
                        && text.Contains("this server grants no licence"));
            }

            // After a refused licence, the ribbon stays in its logged-out state.
            Ribbon.LoggedOn.Should().BeFalse();
            Ribbon.loginButton.Visible.Should().BeTrue();
            Ribbon.refreshSheetButton.Visible.Should().BeFalse();
        }

        [Fact]
        public void LoginErrorsAndCancel()
        {
            fixture.LogOutAll();
            var cloud = new JiraServer.Server(port: 0, cloud: true);
            cloud.Start();
            try
            {
                // The first address is expected to give the connection error, and the cloud server
                // the cloud licence message.
                Dialogs.Answer(() => Ribbon.loginButton.RaiseClick(), LoginForm("http://127.0.0.1:1", "admin", "admin"))
                    .Should().Contain(text => text.Contains(translate.LoginConnectionError));
                Dialogs.Answer(() => Ribbon.loginButton.RaiseClick(), LoginForm(cloud.BaseUrl, "admin", "admin"))
                    .Should().Contain("MessageBoxForm: " + translate.JiraFascadeLicenseError + " | " + translate.LicenseCloudInvaild + " | OK");
            }
            finally
            {
                cloud.Stop();
            }
            // Closing the form asks nothing more.
            Dialogs.Answer(() => Ribbon.loginButton.RaiseClick()).Should().ContainSingle().Which.Should().StartWith("LoginForm");
            Ribbon.LoggedOn.Should().BeFalse();

            // A second login on a logged-in sheet is refused.
            fixture.LogIn();
            // With this sheet already logged in, the login button shows only the instance message
            // and no form.
            Dialogs.Answer(() => Ribbon.loginButton.RaiseClick()).Should().ContainSingle().Which.Should().Contain(translate.MoreThanOneInstancion);
        }

        [Fact]
        public void BehindTheLicenceCheckLoginPreparesSheetHelpersProjectsAndRibbon()
        {
            // A successful login shows a single dialog, and its text starts with EndOfLife.
            fixture.LogIn().Should().ContainSingle().Which.Should().StartWith("EndOfLife");

            Worksheet sheet = fixture.Sheet;
            ((string)sheet.Hyperlinks[1].Address).Should().Be(fixture.Server.BaseUrl);
            ((string)sheet.Cells[1, 1].Value).Should().StartWith(translate.SheetProviderGeneratedBy);
            ((bool)sheet.Rows[3].Hidden).Should().BeTrue();
            // Very hidden sheets cannot be unhidden from Excel's own unhide dialog, only from
            // code.
            foreach (string helper in new[] { "DropdownMetaData", "UserFieldMetaData", "ReporterFieldMetaData" })
            {
                ((XlSheetVisibility)fixture.Application.ActiveWorkbook.Worksheets[helper].Visible).Should().Be(XlSheetVisibility.xlSheetVeryHidden);
            }
            // The project box lists the server's two projects after show all, and the first one is
            // preselected.
            Ribbon.cbProject.Items.Select(item => item.Label).Should().Equal("<< show all >>", "Demo Project (DEMO)", "Support Desk (SUP)");
            Ribbon.cbProject.Text.Should().Be("Demo Project (DEMO)");
            Ribbon.LoggedOn.Should().BeTrue();
            Ribbon.loginButton.Visible.Should().BeFalse();
            Ribbon.sendToJiraButton.Visible.Should().BeTrue();
            Ribbon.newIssueGroup.Visible.Should().BeTrue();
            // No columns yet: the panels that need them are hidden.
            Ribbon.JIRAGroup.Visible.Should().BeFalse();
        }

        [Fact]
        public void ASecondSheetLogsInWithoutTheFormAndALoggedOutEcSheetKeepsItsAddress()
        {
            fixture.LogIn();
            Worksheet first = fixture.Sheet;
            // The new worksheet starts logged out, and its login shows only the EndOfLife dialog,
            // with no login form.
            fixture.Application.ActiveWorkbook.Worksheets.Add();
            Ribbon.LoggedOn.Should().BeFalse();

            Dialogs.Answer(() => Ribbon.loginButton.RaiseClick()).Should().ContainSingle().Which.Should().StartWith("EndOfLife");
            Ribbon.LoggedOn.Should().BeTrue();
            ((string)fixture.Sheet.Hyperlinks[1].Address).Should().Be(fixture.Server.BaseUrl);

            // With both logged out, the first (an EC sheet with its address) asks for credentials only.
            Dialogs.Answer(() => Ribbon.logOutBtn.RaiseClick(), form => Dialogs.Press(form, "Yes"));
            first.Activate();
            // Both sheets end up logged out: the new one first, then the original one after it is
            // activated.
            Dialogs.Answer(() => Ribbon.logOutBtn.RaiseClick(), form => Dialogs.Press(form, "Yes"));
            string address = null;
            Dialogs.Answer(() => Ribbon.loginButton.RaiseClick(), form =>
            {
                // Records the form's address and whether its box is read-only, keeping the earlier
                // value while other dialogs pass through.
                address = form is LoginForm ? form.Controls["urlTextBox"].Text + " " + ((TextBox)form.Controls["urlTextBox"]).ReadOnly : address;
                return LoginForm(null, "admin", "admin")(form);
            }).Should().HaveCount(2);
            // The address comes from the first sheet and cannot be edited. The second dialog
            // follows the login, and the sheet stays logged out.
            address.Should().Be(fixture.Server.BaseUrl + " True");
            Ribbon.LoggedOn.Should().BeFalse();
        }

        [Fact]
        public void LogOutThenStartOfflineOnlyOnAGeneratedSheet()
        {
            fixture.LogIn();
            fixture.GetResults("All Demo issues");
            Worksheet sheet = fixture.Sheet;

            // Answering No keeps the session, while Yes logs out after a single confirmation.
            Dialogs.Answer(() => Ribbon.logOutBtn.RaiseClick(), form => Dialogs.Press(form, "No"));
            Ribbon.LoggedOn.Should().BeTrue();
            Dialogs.Answer(() => Ribbon.logOutBtn.RaiseClick(), form => Dialogs.Press(form, "Yes"))
                .Should().ContainSingle().Which.Should().StartWith("MessageBoxForm: " + translate.Confirmation);
            Ribbon.LoggedOn.Should().BeFalse();
            Ribbon.loginButton.Visible.Should().BeTrue();
            Ribbon.newIssueGroup.Visible.Should().BeFalse();

            // Starting offline on the generated sheet shows no dialog, hides its own button, and
            // shows the new-issue group without the issue-type group.
            Dialogs.Answer(() => Ribbon.startOffline.RaiseClick()).Should().BeEmpty();
            Ribbon.startOffline.Visible.Should().BeFalse();
            Ribbon.newIssueGroup.Visible.Should().BeTrue();
            Ribbon.IssueTypeGroup.Visible.Should().BeFalse();
            // The sheet's events are on again: an edit marks its row as changed.
            sheet.UserSelect(sheet.Cells[6, 2]);
            sheet.UserEdit(sheet.Cells[6, 2], "Edited offline");
            ((int)sheet.Cells[6, 1].Interior.ColorIndex).Should().Be(36);

            // A fresh worksheet was never generated, so starting offline is refused with a
            // message.
            fixture.Application.ActiveWorkbook.Worksheets.Add();
            Dialogs.Answer(() => Ribbon.startOffline.RaiseClick())
                .Should().Equal("MessageBoxForm: " + translate.RibbonStartOfflineOnlyOnGenerated + " | OK");
        }
    }
}
