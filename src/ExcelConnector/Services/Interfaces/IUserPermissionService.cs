/*
 * Declares checking one named permission within a project given by name.
 */
using ExcelConnector.Models.Permissions;

namespace ExcelConnector.Services.Interfaces
{
    public interface IUserPermissionService
    {
        bool HavePermission(string permission, string projectName);
    }
}
