using System.Collections.Generic;
using System.Linq;
using FluentAssertions;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace Excel2JIRA.Tests
{
    [Collection("add-in")]
    public class StartTest
    {
        private readonly AddInFixture fixture;

        public StartTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartsWithItsRibbonBeforeLogin()
        {
            // Exactly one ribbon of this type is loaded, and Globals must hand out that same
            // instance rather than a second one.
            JIRARibbon ribbon = fixture.AddIn.Ribbons.OfType<JIRARibbon>().Single();
            Globals.Ribbons.GetRibbon<JIRARibbon>().Should().BeSameAs(ribbon);

            // Counts each group, each of its controls, and the controls nested in boxes and button
            // groups. OnlyHaveUniqueItems fails if one component is reached twice.
            List<RibbonComponent> parts = ribbon.Tabs.SelectMany(tab => tab.Groups).SelectMany(Parts).ToList();
            parts.Should().HaveCount(44).And.OnlyHaveUniqueItems();
            parts.Select(part => part.Name).Should().Contain(new[] { "loginButton", "sendToJiraButton", "grLegend", "btnSearch" });

            // Before login only the login button and its check box are offered.
            ribbon.loginButton.Visible.Should().BeTrue();
            ribbon.cbRefresh.Visible.Should().BeTrue();
            ribbon.sendToJiraButton.Visible.Should().BeFalse();
            ribbon.newIssueGroup.Visible.Should().BeFalse();
            ribbon.grLegend.Visible.Should().BeFalse();
            ribbon.btnSearch.Enabled.Should().BeFalse();
            ribbon.loginButton.Image.Should().NotBeNull();
        }

        /// <summary>
        /// A group comes first, then each of its items with their own nested parts.
        /// </summary>
        private static IEnumerable<RibbonComponent> Parts(RibbonGroup group)
        {
            return new RibbonComponent[] { group }.Concat(group.Items.SelectMany(Parts));
        }

        /// <summary>
        /// Only a RibbonBox or a RibbonButtonGroup has children here. Every other control yields
        /// itself alone.
        /// </summary>
        private static IEnumerable<RibbonComponent> Parts(RibbonControl control)
        {
            IEnumerable<RibbonControl> items = control is RibbonBox box ? box.Items
                : control is RibbonButtonGroup buttons ? buttons.Items : Enumerable.Empty<RibbonControl>();
            return new RibbonComponent[] { control }.Concat(items.SelectMany(Parts));
        }
    }
}
