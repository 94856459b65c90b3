/*
 * Declares sprint lookups by project name: sprint names, an id by sprint name and a name by id,
 * plus a parameterless Refresh.
 */
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IAgileService
    {
        string GetSprintIdForProject(string sprintName, string projectName);
        List<string> GetSprintNamesForProject(string projectName);
        void Refresh();
        string GetSprintNameById(string id);
    }
}
