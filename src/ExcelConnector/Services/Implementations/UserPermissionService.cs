/*
 * Answers whether the current user holds a permission in a project. It fetches the project's
 * permissions through the API facade on the first request for that project key and caches them for
 * later checks.
 */
using System.Collections.Generic;
using ExcelConnector.Api;
using ExcelConnector.Models.Permissions;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
   public class UserPermissionService : IUserPermissionService
   {
      private readonly IApiFacade apiFacade;
      private Dictionary<string, UserPermissions> userPermissionsForProject = new Dictionary<string, UserPermissions>();

      [Inject]
      public UserPermissionService(IApiFacade apiFacade)
      {
         this.apiFacade = apiFacade;
      }

      public bool HavePermission(string permission, string projectKey)
      {
         if (!userPermissionsForProject.TryGetValue(projectKey, out UserPermissions project))
         {
            UserPermissions projectPermissions = apiFacade.GetProjectPermissions(projectKey);
            userPermissionsForProject.Add(projectKey, projectPermissions);

            // A project whose permissions came back null counts as lacking every permission.
            if (projectPermissions == null)
            {
               return false;
            }
            return projectPermissions.Have(permission);
         }
         else
         {
            return project.Have(permission);
         }
      }
   }
}
