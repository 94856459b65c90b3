using ExcelConnector.Models.Issues.Fields.Patterns;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    /// <summary>
    /// Declares user caches: assignable users keyed by project, and reporters. Both can be set
    /// directly or updated from sheet projects, from project keys or from the reporter source.
    /// </summary>
    public interface IUserService
    {
        Dictionary<string, List<UserField>> AssignableUsersPerProject { get; set; }
        List<UserField> Reporters { get; set; }

        void UpdateAssignableUsersPerProjectsFromSheet();

        void UpdateCachedReporters();

        void UpdateAssignableUsersByProjectsKeys(List<string> projectsKeys);

        Dictionary<string, List<UserField>> GetCopyOfAssignableUsersPerProject();
    }
}
