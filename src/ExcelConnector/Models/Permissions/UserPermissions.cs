/*
 * Holds a user's permissions keyed by name and answers whether one is held.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models.Permissions
{
    public class UserPermissions
    {
        Dictionary<string, Permission> permissions;

        public Dictionary<string, Permission> Permissions 
        {
            // The getter creates an empty dictionary whenever the field is null, so callers never
            // see null, even after null is set.
            get
            {
                if(permissions == null)
                {
                    permissions = new Dictionary<string, Permission>();
                }
                return permissions; 
            }
            set { permissions = value; }
        }

        public bool Have(string permission)
        {
            // An unknown permission key counts as not held.
            if (this.Permissions.ContainsKey(permission))
            {
                return this.Permissions[permission].HavePermission;
            } else return false;
        }
    }
}
