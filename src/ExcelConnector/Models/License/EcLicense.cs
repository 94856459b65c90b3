/*
 * Carries a license state flag with a message and a description, all set through the constructor.
 */
namespace ExcelConnector.Models.License
{
    public class EcLicense
    {
        public bool State
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public EcLicense(bool state, string message, string description)
        {
            State = state;
            Message = message;
            Description = description;
        }
    }
}
