/*
 * A list box that serves as the drop-down part of a combo-style control: it joins the selected
 * items into one display string and, on double-click, asks its host to close through a delegate.
 * The host must assign CloseComboBoxDelegate before the user can double-click.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Excel2JIRA
{
    [Serializable()]
    public class MultiSelectComboBox : ListBox, IComboBoxExtension
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Holds the host's close callback; it is set and read only through CloseComboBoxDelegate.
        /// </summary>
        private CloseComboHandler CloseComboBoxExtension;

        public MultiSelectComboBox()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // The host's close request runs before base handling raises DoubleClick to any other
            // listeners.
            this.CloseComboBoxExtension();
            base.OnDoubleClick(e);
        }

        #region IComboBoxExtension Members

        public CloseComboHandler CloseComboBoxDelegate
        {
            set { CloseComboBoxExtension = value; }
            get { return CloseComboBoxExtension; }
        }

        public string DisplayText
        {
            get
            {
                // With no selection, the result is an empty string rather than null.
                if (SelectedItems.Count == 0) return "";

                StringBuilder sb = new StringBuilder();

                // The first item is written alone so dashes fall only between items, e.g. selected
                // A, B, C give "A-B-C".
                sb.Append(SelectedItems[0]);
                for (int i = 1; i < SelectedItems.Count; i++)
                {
                    sb.Append("-" + SelectedItems[i]);
                }

                return sb.ToString();
            }
        }

        #endregion

    }
}
