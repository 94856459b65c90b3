/*
 * Pairs a status string with its ElementError detail, which ErrorTemplate.ToString dereferences
 * without a null check.
 */
namespace ExcelConnector.Api.REST.Models
{
    public class Error
    {
        private string status;

        private ElementError elementErrors;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        public ElementError ElementErrors
        {
            get { return elementErrors; }
            set { elementErrors = value; }
        }
    }
}
