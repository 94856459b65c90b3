/*
 * Checks VersionCompatibilityChecker against the build's backup versions and against a table of
 * version triples. The table's expectations follow the rule that compares major and minor only.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Services.Implementations;
using FluentAssertions;
using Xunit;
using ExcelConnector.Constants;
using ExcelConnector.Models.Compatibility;

namespace ExcelConnector.Services
{
   /// <summary>
   /// Tests in the same xUnit collection do not run in parallel, which keeps the static
   /// ServerInfo.CURRENT reset in the constructor from racing other tests in the collection.
   /// </summary>
   [Collection("AddIn")]
   public class VersionCompatibilityCheckerTest
   {
      private readonly VersionCompatibilityChecker checker;

      public VersionCompatibilityCheckerTest()
      {
         this.checker = new VersionCompatibilityChecker();
         // The platform of a fresh start (not Cloud): other tests of the collection log in to a Cloud server.
         ServerInfo.CURRENT = ServerInfo.UNKNOWN;
      }

      [Fact]
      public void AddInCompatibleWithAddOn_AddInHasSameVersionAsAddOn()
      {
         string addInVersion = Backup.VERSION;
         string addInPrevVersion = Backup.PREV_VERSION;
         string addOnVersion = Versions.OLD_ADD_ON_VERSION;
         checker.IsAddInCompatibleWithAddOn(addInVersion, addInPrevVersion, addOnVersion).Should().BeTrue();
      }

      [Fact]
      public void AddInCompatibleWithAddOn_AddInIncompatibleWithAddOn()
      {
         string addInVersion = Backup.VERSION;
         string addInPrevVersion = Backup.PREV_VERSION;
         string addOnVersion = "3.7.8";
         checker.IsAddInCompatibleWithAddOn(addInVersion, addInPrevVersion, addOnVersion).Should().BeFalse();
      }

      /// <summary>
      /// A row expects true when the add-on's major.minor equals that of the add-in or its previous
      /// version. For example, 1.5.4 with previous 2.5.7 passes against 2.5.1 through the previous
      /// version, while 1.0.4 fails against 1.2.5. Rows with -AC suffixes also pass or fail on
      /// major and minor alone, so 1.2.0 against 1.2.4-AC is true.
      /// </summary>
      [Theory]
      [InlineData("1.0.0", "1.0.0", "1.0.0", true)]
      [InlineData("1.2.9", "1.2.4", "1.2.5", true)]
      [InlineData("1.0.5", "1.0.4", "1.0.4", true)]
      [InlineData("1.0.4", "1.0.4", "1.0.5", true)]
      [InlineData("1.0.4", "1.0.4", "1.2.5", false)]
      [InlineData("1.5.4", "2.5.7", "2.5.1", true)]
      [InlineData("1.2.3-AC", "1.2.1-AC", "1.2.2", true)]
      [InlineData("1.2.3-AC", "1.2.1-AC", "1.2.4-AC", true)]
      [InlineData("1.2.0", "1.2.0", "1.2.4-AC", true)]
      [InlineData("1.0.0", "1.0.0", "1.2.4-AC", false)]
      [InlineData("3.5.4", "3.5.4", "1.2.4-AC", false)]
      [InlineData("3.6.3", "3.6.1", "1.2.4-AC", false)]
      [InlineData("3.0.0", "2.0.5", "1.2.4-AC", false)]

      public void AddInCompatibleWithAddOn_CrossPlatform(string addInVersion, string addInPrevVersion, string addOnVersion, bool expected)
      {
         checker.IsAddInCompatibleWithAddOn(addInVersion, addInPrevVersion, addOnVersion).Should().Be(expected);
      }

      

   }
}
