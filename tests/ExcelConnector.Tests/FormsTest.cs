/*
 * Tests that the settings, colour legend and about dialogs open from the ribbon and work as a user
 * sees them. Shown finds the single open form of a type. Close presses a button by its shown text
 * and then pumps messages, so each dialog is gone before the next ribbon click. The settings step
 * writes through the dialog's controls and then rereads the saved settings, so only values the
 * Save button stored pass.
 */
using System.Linq;
using System.Windows.Forms;
using ExcelConnector.Forms;
using ExcelConnector.Properties;
using ExcelConnector.Translations;
using FluentAssertions;
using Xunit;

namespace ExcelConnector
{
    [Collection("AddIn")]
    public class FormsTest
    {
        private readonly AddInFixture fixture;

        public FormsTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        private JIRARibbon Ribbon => fixture.Ribbon;

        /// <summary>
        /// Single throws when no form, or more than one, of type T is open, so a dialog left open
        /// by an earlier step fails the test here.
        /// </summary>
        private static T Shown<T>() where T : Form => Dialogs.Forms().OfType<T>().Single();

        private static void Close(Form form, string button)
        {
            // Press returns false when no button shows that text; the assertion turns that into a
            // failure instead of a form left open.
            Dialogs.Press(form, button).Should().BeTrue();
            Application.DoEvents();
        }

        [Fact]
        public void SettingsColourLegendAndAboutWithTheLicenceDetails()
        {
            fixture.LogIn();
            // Set off after the login's reset, so the check box must start unchecked and the later
            // true can only come from the dialog's save.
            Settings.Default.GroupSubtaskOption = false;

            Ribbon.settingsBtn.RaiseClick();
            SettingsForm settings = Shown<SettingsForm>();
            var group = (CheckBox)settings.Controls.Find("autoGroupCheckBox", true).Single();
            var shared = (CheckBox)settings.Controls.Find("allFiltersSharedCheckBox", true).Single();
            group.Checked.Should().BeFalse();
            shared.Checked.Should().BeFalse();
            group.Checked = shared.Checked = true;
            ((NumericUpDown)settings.Controls.Find("timeoutUpDown", true).Single()).Value = 30;
            Close(settings, translate.SettingsSave);
            // Rereading from the user's settings file shows that the three values were saved, not
            // only set in memory.
            Settings.Default.Reload();
            Settings.Default.GroupSubtaskOption.Should().BeTrue();
            Settings.Default.EnableAllFiltersSharedWithYou.Should().BeTrue();
            Settings.Default.Timeout.Should().Be(30);

            Ribbon.colorLegendButton.RaiseClick();
            Dialogs.Text(Shown<ColorLegend>()).Should().Contain(translate.ColorLegendNewIssue);
            Close(Shown<ColorLegend>(), translate.Close);

            Ribbon.LicenseBtn.RaiseClick();
            Dialogs.Text(Shown<LicenseAbout>()).Should().Contain(translate.RibbonECForJira + " 3.6.10")
                .And.Contain("Licence type: COMMERCIAL").And.Contain("this server grants no licence");
            Close(Shown<LicenseAbout>(), translate.Close);
        }
    }
}
