/*
 * Holds a server license's state, message, description and maintenance expiry. It can turn the
 * first three into an EcLicense. UNKNOWN is a shared preset with state false and a translated
 * message.
 */
using System;
using ExcelConnector.Constants;
using ExcelConnector.Models.License;
using ExcelConnector.Translations;

namespace ExcelConnector.Models
{
    public class ServerLicense : ILicense
    {
        public static ServerLicense UNKNOWN = new ServerLicense() {state = false, message = translate.LicenseIsExcelInstalled};

        private bool state;

        private string message;

        private string description;
        
        private DateTimeOffset maintenanceExpiryDate;


        public bool State { get { return state; } set { state = value; } }

        public string Message { get { return message; } set { message = value; } }

        public string Description { get { return description; } set { description = value; } }

        public DateTimeOffset MaintenanceExpiryDate
        {
            get { return maintenanceExpiryDate; }
            set { maintenanceExpiryDate = value; }
        }
        public EcLicense AssembleEcLicense()
        {
            // The maintenance expiry date is not carried into the EcLicense.
            return new EcLicense(State, Message, Description);
        }
    }
}
