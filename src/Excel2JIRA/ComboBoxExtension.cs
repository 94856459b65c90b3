using System;
using System.Windows.Forms;

namespace Excel2JIRA
{
    /// <summary>
    /// A combo box whose drop-down is another control, such as a MultiSelectComboBox. The text box
    /// over the combo shows the hosted control's DisplayText once the drop-down closes.
    /// </summary>
    public class ComboBoxExtension : ComboBox
    {
        private ToolStripDropDown dropDown = new ToolStripDropDown();
        private TextBox txtTextBox = new TextBox();
        private Control childControl;

        public ComboBoxExtension()
        {
            // The combo's own list stays empty; the hosted control is dropped down instead.
            DropDownHeight = 1;
            txtTextBox.BorderStyle = BorderStyle.None;
            txtTextBox.Location = new System.Drawing.Point(3, 3);
            Controls.Add(txtTextBox);
            dropDown.Closed += (s, e) => ShowChildText();
        }

        /// <summary>
        /// Shows the text chosen in the hosted control, e.g. "A-B" for two selected list entries.
        /// </summary>
        public TextBox TxTTextBox
        {
            get { return txtTextBox; }
        }

        public Control ChildControl
        {
            get { return childControl; }
        }

        /// <summary>
        /// Hosts the control in the drop-down. A control that can close the drop-down itself (a
        /// double-click in a MultiSelectComboBox) gets the delegate for that.
        /// </summary>
        public void AddControl(Control control)
        {
            childControl = control;
            IComboBoxExtension extension = control as IComboBoxExtension;
            if (extension != null)
            {
                extension.CloseComboBoxDelegate = new CloseComboHandler(dropDown.Close);
            }
            dropDown.Items.Add(new ToolStripControlHost(control));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            txtTextBox.Width = Width - SystemInformation.VerticalScrollBarWidth - 6;
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (childControl != null)
            {
                dropDown.Show(this, 0, Height);
            }
        }

        private void ShowChildText()
        {
            IComboBoxExtension extension = childControl as IComboBoxExtension;
            if (extension != null)
            {
                txtTextBox.Text = extension.DisplayText;
            }
        }
    }
}
