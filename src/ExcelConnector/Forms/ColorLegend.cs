using System;
using System.Windows.Forms;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Opens at once and says what each colour the add-in gives sheet cells (SheetColors) means.
    /// </summary>
    public partial class ColorLegend : Form
    {
        public ColorLegend()
        {
            InitializeComponent();
            Show();
        }

        private void CloseLegendButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
