using System;
using System.Linq;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;
using Forms = System.Windows.Forms;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// A user's edit of an issue cell, through the sheet events the add-in hooks at start.
    /// </summary>
    [Collection("add-in")]
    public class SheetEditTest
    {
        private readonly Worksheet sheet;

        public SheetEditTest(AddInFixture fixture)
        {
            sheet = fixture.Sheet;
        }

        [Fact]
        public void EditThatChangesTheValueMarksTheRow()
        {
            Range summary = sheet.Cells[6, 2];
            sheet.UserSelect(summary);
            sheet.UserEdit(summary, "Changed summary");

            ((int)summary.Interior.ColorIndex).Should().Be(45);
            ((int)sheet.Cells[6, 1].Interior.ColorIndex).Should().Be(44);
            ((bool)summary.Font.Bold).Should().BeTrue();

            Range unchanged = sheet.Cells[5, 2];
            sheet.UserSelect(unchanged);
            sheet.UserEdit(unchanged, "First issue");

            ((int)unchanged.Interior.ColorIndex).Should().Be(2);
        }

        [Fact]
        public void TimeThatIsNoEstimateIsTakenBack()
        {
            Range timeSpent = sheet.Cells[5, 3];
            sheet.UserSelect(timeSpent);

            int dialogs = AnswerDialogs(() => sheet.UserEdit(timeSpent, "soon"));

            dialogs.Should().Be(1);
            ((string)timeSpent.Value).Should().Be("1h");
            ((int)timeSpent.Interior.ColorIndex).Should().Be(2);
        }

        /// <summary>
        /// Runs the action and closes each dialog it opens; returns how many there were.
        /// </summary>
        private static int AnswerDialogs(Action action)
        {
            int closed = 0;
            var timer = new Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Forms.Form form in Forms.Application.OpenForms.Cast<Forms.Form>().Where(f => f.Modal).ToList())
                {
                    closed++;
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return closed;
        }
    }
}
