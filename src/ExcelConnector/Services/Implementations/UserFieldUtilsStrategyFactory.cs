/*
 * Maps a user field type to the strategy that resolves its values. The constructor picks the
 * assignee and reporter strategies out of the injected list and keys them by name. Lookup returns
 * the matching strategy, or logs a warning and falls back to the assignee strategy.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
   internal class UserFieldUtilsStrategyFactory : IUserFieldUtilsStrategyFactory
   {
      private readonly Dictionary<string, IUserFieldUtilsStrategy> _strategies;

      [Inject]
      public UserFieldUtilsStrategyFactory(List<IUserFieldUtilsStrategy> strategies)
      {
         // First() throws InvalidOperationException if the injected list lacks either concrete
         // strategy, so construction fails rather than leaving a key unmapped.
         _strategies = new Dictionary<string, IUserFieldUtilsStrategy>
         {
            {"assignee", strategies.OfType<UserFieldUtilsStrategyAssignee>().First()},
            {"reporter", strategies.OfType<UserFieldUtilsStrategyReporter>().First()}
         };
      }

      public IUserFieldUtilsStrategy GetUserFieldUtilsStrategy(string fieldType)
      {
         if (_strategies.TryGetValue(fieldType, out var strategy))
         {
            return strategy;
         }
         else
         {
            return ReturnDefaultValue(fieldType);
         }
      }

      static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      private IUserFieldUtilsStrategy ReturnDefaultValue(string fieldType)
      {
         log.Warn($"Not implemented field type: {fieldType}" +
                  "returning values from type - assignee");
         return GetUserFieldUtilsStrategy("assignee");
      }
   }
}
