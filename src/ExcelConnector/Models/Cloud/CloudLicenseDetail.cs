/*
 * The licence part of the hosted add-on's descriptor; CloudLicense.AssembleEcLicense reads only
 * Active and Evaluation.
 */
namespace ExcelConnector.Models.Cloud
{
    public class CloudLicenseDetail
    {
        private bool active;
        private string type;
        private bool evaluation;

        public bool Active { get { return active; } set { active = value; } }
        public string Type { get { return type; } set { type = value; } }
        public bool Evaluation { get { return evaluation; } set { evaluation = value; } }
    }
}
