using System;
using System.Windows.Forms;

namespace Excel2JIRA
{
    /// <summary>
    /// Asks for the JIRA address, user name and password. The fields are filled when Login is
    /// clicked and stay null when the dialog is cancelled. The connection itself goes to the
    /// address of the link in cell A2 of the sheet; url is only reported.
    /// </summary>
    public partial class LoginForm : Form
    {
        public string url;
        public string username;
        public string password;

        public LoginForm()
        {
            InitializeComponent();
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            url = tbUrl.Text;
            username = tbUsername.Text;
            password = tbPassword.Text;
        }
    }
}
