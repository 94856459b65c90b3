/*
 * Hands out the issue creation strategy map, Jira solution map and issue type conversion strategy
 * by resolving each from the Ninject kernel on every call, so their lifetime follows the kernel's
 * bindings.
 */
using ExcelConnector.Api.REST;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
    public class ApiFacadeStrategiesFactory : IApiFacadeStrategiesFactory
    {
        private readonly IKernel _kernel;

        public ApiFacadeStrategiesFactory(IKernel kernel)
        {
            _kernel = kernel;
        }

        public IssueCreationStrategyMap GetIssueCreationStrategyMap()
        {
            return _kernel.Get<IssueCreationStrategyMap>();
        }

        public JiraSolutionMap GetJiraSolutionMap()
        {
            return _kernel.Get<JiraSolutionMap>();
        }

        public IssueTypeConversionStrategy GetIssueTypeConversionStrategy()
        {
            return _kernel.Get<IssueTypeConversionStrategy>();
        }
    }
}
