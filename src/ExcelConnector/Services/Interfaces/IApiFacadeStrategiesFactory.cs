/*
 * Supplies three strategy objects: the issue-creation map, the Jira solution map and the
 * issue-type conversion strategy.
 */
using ExcelConnector.Api.REST;
using ExcelConnector.Services.Implementations;

namespace ExcelConnector.Services.Interfaces
{
    public interface IApiFacadeStrategiesFactory
    {
        IssueCreationStrategyMap GetIssueCreationStrategyMap();

        JiraSolutionMap GetJiraSolutionMap();

        IssueTypeConversionStrategy GetIssueTypeConversionStrategy();
    }
}
