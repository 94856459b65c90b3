/*
 * Returns fixed version strings for the Cloud and Server builds, with an -AC suffix on the Cloud
 * ones, and the MSI release date from the shared constants.
 */
using System;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Constants;
namespace ExcelConnector.Services.Implementations
{
   public class VersionsProvider : IVersionProvider
   {
      public string GetCloudVersion() => "1.2.4-AC";

      public string GetCloudPrevVersion() => "1.2.3-AC";

      public string GetServerVersion() => "3.6.10";

      public string GetServerPrevVersion() => "3.6.10";

      public DateTime GetMsiReleaseDate() => Versions.MSI_RELEASE_DATE;
   }
}
