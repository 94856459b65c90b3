using System;
using System.Globalization;
using System.Windows.Forms;
using ExcelConnector.Models.Issues.Fields;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Picks a date, or a date and time, for one field of an issue and writes it to the issue's
    /// cell as the sheet shows such values.
    /// </summary>
    public partial class SelectDate : Form
    {
        private const string DATE_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// The form DateTimeFactory writes date-time values to the sheet in.
        /// </summary>
        private const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        private string issueKey;
        private string field;
        private string format;

        public SelectDate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A "date" field gets a date only; any other type a date and time. The picker starts at
        /// the cell's value when that is a date.
        /// </summary>
        public void Initialize(string issueKey, string field, string schemaType)
        {
            this.issueKey = issueKey;
            this.field = field;
            format = FieldTypes.DATE.Equals(schemaType) ? DATE_FORMAT : DATE_TIME_FORMAT;
            datePicker.CustomFormat = format;

            DateTime cellDate;
            if (DateTime.TryParse(Globals.Ribbons.ExcelConnectorRibbon.GetValueFromCell(issueKey, field), out cellDate))
            {
                datePicker.Value = cellDate;
            }
        }

        private void ConfirmButton_Click(object sender, EventArgs e)
        {
            Globals.Ribbons.ExcelConnectorRibbon.InsertValueToCell(field, datePicker.Value.ToString(format, CultureInfo.InvariantCulture), issueKey);
            Close();
        }

        private void CancelDateButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
