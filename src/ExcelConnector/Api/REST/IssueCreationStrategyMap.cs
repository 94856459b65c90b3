/*
 * Chooses between two injected issue-creation strategies, bulk or one by one, from the
 * configuration and the number of issues to create. The constructor copies one instance of each
 * concrete strategy out of the injected list into a keyed dictionary. The public selector then
 * turns a configuration and an issue count into one of the two keys.
 */
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Api.REST.Exceptions;
using ExcelConnector.Models.Configuration;
using ExcelConnector.Services.Implementations;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Api.REST
{
    public class IssueCreationStrategyMap
    {
        private readonly Dictionary<string, IIssueCreationStrategy> _createIssueStrategies;

        private const string BulkCreationSolution = "BULK";
        private const string SeparateCreationSolution = "SEPARATE";

        [Inject]
        public IssueCreationStrategyMap(List<IIssueCreationStrategy> createIssueStrategies)
        {
            // First takes the first match of each concrete type. If the injected list holds no
            // instance of either type, LINQ's First throws InvalidOperationException here, during
            // construction.
            _createIssueStrategies = new Dictionary<string, IIssueCreationStrategy>()
            {
                { BulkCreationSolution, createIssueStrategies.OfType<BulkIssueCreationStrategy>().First() },
                { SeparateCreationSolution, createIssueStrategies.OfType<SeparateIssueCreationStrategy>().First() },
            };
        }

        public IIssueCreationStrategy GetIssueCreationImplementation(Configuration configuration, int issuesCount)
        {
            // Bulk needs both the flag and a count strictly above the boundary. With a boundary of
            // 50, 50 issues go separate and 51 go bulk.
            if (configuration.RespectBulkCreation && issuesCount > configuration.BulkIssueCreationBoundary) {
                return GetIssueCreationImplementation(BulkCreationSolution);
            } else {
                return GetIssueCreationImplementation(SeparateCreationSolution);
            }
        }

        private IIssueCreationStrategy GetIssueCreationImplementation(string key)
        {
            if (_createIssueStrategies.TryGetValue(key, out var strategy))
            {
                return strategy;
            }

            // Both keys are filled in the constructor, so this throw is reached only for a key
            // that was never added.
            throw new NoCreateIssueStrategyException($"No implementation provided for {key}");
        }
    }
}
