using System;
using System.Reflection;
using System.Windows.Forms;

namespace Excel2JIRA
{
    /// <summary>
    /// Shows the add-in's name and version and the licence information the server reports.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            lblProductName.Text = assemblyName.Name;
            lblVersion.Text = "Version " + assemblyName.Version;
        }

        public void SetLicenseFor(string licensee)
        {
            lblLicenseFor.Text = "Licensed to: " + licensee;
        }

        public void SetLicenseStatus(string status)
        {
            lblLicenseStatus.Text = "License status: " + status;
        }
    }
}
