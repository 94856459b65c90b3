/*
 * Checks the add-in's state right after start against the shared AddIn fixture. It checks that the
 * add-in registers one ribbon with two tabs in a set order, which controls show while logged out,
 * and that the ribbon's workbook service is the instance the Ninject container returns. It then
 * finds each button, box and list's private event field by reflection to confirm a handler is
 * attached. Finally it adds a workbook to see that activation reaches the ribbon.
 */
using System;
using System.Linq;
using System.Reflection;
using ExcelConnector.Constants;
using ExcelConnector.Services.Interfaces;
using FluentAssertions;
using Microsoft.Office.Tools.Ribbon;
using Ninject;
using Xunit;

namespace ExcelConnector
{
    /// <summary>
    /// Classes in the same xUnit collection never run in parallel with each other, which matters
    /// here because they all drive the one Excel application the fixture holds.
    /// </summary>
    [Collection("AddIn")]
    public class AddInStartTest
    {
        private readonly AddInFixture fixture;

        public AddInStartTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartShowsTheLoggedOutRibbonWithItsControlsWiredAndHooksTheApplication()
        {
            JIRARibbon ribbon = Globals.Ribbons.ExcelConnectorRibbon;
            fixture.AddIn.Ribbons.Should().ContainSingle().Which.Should().BeSameAs(ribbon);
            ribbon.Tabs.Select(tab => tab.Name).Should().Equal("JIRATab", "issueTab");
            ribbon.issueTab.Visible.Should().BeFalse();
            ribbon.loginButton.Visible.Should().BeTrue();
            ribbon.sendToJiraButton.Visible.Should().BeFalse();
            ribbon.newIssueGroup.Visible.Should().BeFalse();
            ribbon.globalVariables.workbookService.Should().BeSameAs(Ninjector.ninject.Get<IWorkbookService>());

            // Every button, box and list of both tabs has its handler.
            var controls = ribbon.Tabs.SelectMany(tab => tab.Groups).SelectMany(group => group.Items)
                .Where(control => !(control is RibbonLabel || control is RibbonCheckBox)).ToList();
            // 36 is the number of controls on both tabs once labels and check boxes are left out,
            // so adding or removing a button on the ribbon changes this count.
            controls.Should().HaveCount(36);
            controls.Where(control => !HasHandler(control)).Select(control => control.Name).Should().BeEmpty();

            // A workbook's activation reaches the workbook service, which resets the ribbon.
            ribbon.JIRAGroup.Visible = false;
            // JIRAGroup was hidden by hand just before, so it can only become visible again
            // through the workbook activation path this test exercises.
            fixture.Application.Workbooks.Add();
            ribbon.JIRAGroup.Visible.Should().BeTrue();
        }

        private static bool HasHandler(RibbonControl control)
        {
            // Each name is looked up among the control's non-public instance fields. GetField
            // returns null when a control has no such field, and the null-conditional turns that
            // into a non-match, so a control counts as wired when any of the three fields holds a
            // delegate.
            return new[] { "Click", "TextChanged", "SelectionChanged" }
                .Select(name => control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic))
                .Any(field => field?.GetValue(control) is Delegate);
        }
    }
}
