/*
 * Pairs a permission key with whether the user holds it.
 */
namespace ExcelConnector.Models.Permissions
{
    public class Permission
    {
        string key;
        bool havePermission;

        public string Key { get { return key; } set { key = value; } }
        public bool HavePermission { get { return havePermission; } set { havePermission = value; } }
    }
}
