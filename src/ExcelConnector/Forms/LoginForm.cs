using System;
using System.Windows.Forms;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using Ninject;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Asks for the JIRA address and the credentials. The caller reads the public fields after
    /// ShowDialog returns.
    /// </summary>
    public partial class LoginForm : Form
    {
        private readonly ISheetService sheetService;

        public string url;
        public string username;
        public string password;
        /// <summary>
        /// Stays true unless the form is left through the login button with every box filled.
        /// </summary>
        public bool isUserClosedLoginForm = true;

        [Inject]
        public LoginForm(ISheetService sheetService)
        {
            this.sheetService = sheetService;
            InitializeComponent();
        }

        /// <summary>
        /// With urlFromSheet the address is the one the active sheet links to in cell A2, and it
        /// can't be changed here.
        /// </summary>
        public LoginForm Initialize(bool urlFromSheet)
        {
            if (urlFromSheet)
            {
                urlTextBox.Text = sheetService.GetURLFromActiveSheet();
                urlTextBox.ReadOnly = true;
            }
            return this;
        }

        private void LoginButton_Click(object sender, EventArgs e)
        {
            string missing = null;
            if (string.IsNullOrWhiteSpace(urlTextBox.Text))
            {
                missing = translate.LoginFormEmptyUrl;
            }
            else if (string.IsNullOrWhiteSpace(usernameTextBox.Text))
            {
                missing = translate.LoginFormEmptyUsername;
            }
            else if (string.IsNullOrEmpty(passwordTextBox.Text))
            {
                missing = translate.LoginFormEmptyPassword;
            }
            if (missing != null)
            {
                MessageBox.Show(missing, translate.LoginFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            url = urlTextBox.Text;
            username = usernameTextBox.Text;
            password = passwordTextBox.Text;
            isUserClosedLoginForm = false;
            Close();
        }
    }
}
