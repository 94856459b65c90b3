using FluentAssertions;
using Xunit;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// The JIRA address every request goes to: the link in A2, up to its "/secure" or "/issues".
    /// </summary>
    [Collection("add-in")]
    public class SheetLinkTest
    {
        private readonly AddInFixture fixture;

        public SheetLinkTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AddressIsTakenFromTheLinkInA2()
        {
            ExcelPopulator populator = InstanceManager.Instance.ExcelPopulator;
            // A link with neither "/secure" nor "/issues" is used whole, context path included.
            fixture.LayOut("http://127.0.0.1:1/jira", new[] { "Key" }, "DEMO-1");
            populator.GetJiraURLfromSheet().Should().Be("http://127.0.0.1:1/jira");

            // The link is cut at "/issues", so the query after it is dropped.
            fixture.Sheet.UserEdit(fixture.Sheet.Cells[2, 1], "http://127.0.0.1:2/issues/?jql=");
            populator.GetJiraURLfromSheet().Should().Be("http://127.0.0.1:2");

            // With no link in A2, an ERROR26 dialog shows and an empty string comes back.
            fixture.LayOut(null, new[] { "Key" }, "DEMO-1");
            string address = null;
            Dialogs.Answer(() => address = populator.GetJiraURLfromSheet()).Should().ContainSingle().Which.Should().Contain("ERROR26");
            address.Should().BeEmpty();
        }
    }
}
