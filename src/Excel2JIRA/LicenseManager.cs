/*
 * Exposes the license status and license info held by the shared instance's JIRA connector as
 * static read-only properties, re-read on every access.
 */
using System;

namespace Excel2JIRA
{
    class LicenseManager
    {
        public static Boolean IsLicenseValid
        {

            get
            {
                return InstanceManager.Instance.JiraConnector.IsLicenseValid;
            }
        }

        public static String[] LicenseInfo
        {
            get
            {
                return InstanceManager.Instance.JiraConnector.LicenseInfo;
            }
        }
    }
}
