/*
 * Decides whether an add-in version can work with an add-on version. Each string is split on dots
 * into an EcVersion, and the add-on must match either the add-in's current or previous version.
 * Cloud compares major, minor and patch, while Server compares only major and minor.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Models.Compatibility;
using ExcelConnector.Services.Interfaces;

namespace ExcelConnector.Services.Implementations
{
   public class VersionCompatibilityChecker : IVersionCompatibilityChecker
   {
      private const char separator = '.';

      public bool IsAddInCompatibleWithAddOn(string addInVersion, string addInPrevVersion, string addOnVersion)
      {
         EcVersion addIn = new EcVersion(addInVersion.Split(separator));
         EcVersion addInPrev = new EcVersion(addInPrevVersion.Split(separator));
         EcVersion addOn = new EcVersion(addOnVersion.Split(separator));

         return ServerInfo.isCloudPlatform()
               ? ValidateCloudVersions(addIn, addInPrev, addOn)
               : ValidateServerVersion(addIn, addInPrev, addOn);
      }

      private bool ValidateCloudVersions(EcVersion addIn, EcVersion addInPrev, EcVersion addOn)
      {
         bool matchesPrevious = addInPrev.Major.Equals(addOn.Major)
                                && addInPrev.Minor.Equals(addOn.Minor)
                                && addInPrev.Patch.Equals(addOn.Patch);
         if (matchesPrevious)
         {
            return true;
         }

         return addIn.Major.Equals(addOn.Major)
                && addIn.Minor.Equals(addOn.Minor)
                && addIn.Patch.Equals(addOn.Patch);
      }

      private bool ValidateServerVersion(EcVersion addIn, EcVersion addInPrev, EcVersion addOn)
      {
         // Example: add-in 3.6.3, previous 3.6.1 and add-on 3.6.9 give true here because 3.6
         // matches, while the Cloud check would reject them because the patch differs.
         bool matchesPrevious = addInPrev.Major.Equals(addOn.Major)
                                && addInPrev.Minor.Equals(addOn.Minor);
         if (matchesPrevious)
         {
            return true;
         }

         return addIn.Major.Equals(addOn.Major)
                && addIn.Minor.Equals(addOn.Minor);
      }
   }
}
