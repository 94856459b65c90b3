/*
 * Registers the application's dependencies with Ninject by mapping each interface to a concrete
 * class. Almost every mapping is a singleton, so the kernel hands out one shared instance for its
 * lifetime. Ninject runs Load when the module is loaded into a kernel, before anything is
 * resolved. Three interfaces get two implementations each, so they resolve as collections rather
 * than single instances.
 */
using ExcelConnector.Api;
using Ninject.Modules;
using ExcelConnector.Services.Implementations;
using ExcelConnector.Services.Interfaces;
using Ninject;
using ExcelConnector.Services.MetaDataSheets;
using ExcelConnector.Api.REST;

namespace ExcelConnector.Bindings
{
    public class Binding : NinjectModule
    {
        /// <summary>
        /// Each Bind call only records a rule, and instances are built when they are first
        /// requested rather than when Load runs.
        /// </summary>
        public override void Load()
        {
            Bind<IApiFacade>().To<ApiFacade>().InSingletonScope();
            Bind<IAgileService>().To<AgileService>().InSingletonScope();
            Bind<IUserService>().To<UserService>().InSingletonScope();
            Bind<IMetaService>().To<MetaService>().InSingletonScope();
            Bind<IIssueUtilsService>().To<IssueUtilsService>().InSingletonScope();
            Bind<IRowsService>().To<RowsService>().InSingletonScope();
            Bind<IEventsService>().To<EventsService>().InSingletonScope();
            Bind<IColumnService>().To<ColumnService>().InSingletonScope();
            Bind<IWorkbookService>().To<WorkbookService>().InSingletonScope();
            Bind<ILocationService>().To<LocationService>().InSingletonScope();
            Bind<IActiveSheetService>().To<ActiveSheetService>().InSingletonScope();
            Bind<IECSheetsService>().To<ECSheetsService>().InSingletonScope();
            Bind<IDropdownMetaData>().To<DropdownMetaData>().InSingletonScope();
            // No scope is given here, so Ninject's default transient scope applies and every
            // request for ISheetService builds a new SheetService.
            Bind<ISheetService>().To<SheetService>();
            Bind<ILoggedInUserService>().To<LoggedInUserService>().InSingletonScope();
            // Both Jira solutions are bound to the same interface. A request for a single
            // IJiraSolutionRest is ambiguous, while injecting it as a collection yields both
            // implementations.
            Bind<IJiraSolutionRest>().To<JiraCloudSolution>().InSingletonScope();
            Bind<IJiraSolutionRest>().To<JiraServerSolution>().InSingletonScope();
            // The explicit self-binding puts the map in singleton scope. Without it, Ninject would
            // implicitly self-bind the concrete class as transient.
            Bind<JiraSolutionMap>().To<JiraSolutionMap>().InSingletonScope();
            Bind<IIssueCreationStrategy>().To<BulkIssueCreationStrategy>().InSingletonScope();
            Bind<IIssueCreationStrategy>().To<SeparateIssueCreationStrategy>().InSingletonScope();
            Bind<IssueCreationStrategyMap>().To<IssueCreationStrategyMap>().InSingletonScope();
            Bind<IConfluenceRestConnector>().To<ConfluenceRestConnector>().InSingletonScope();
            Bind<IApiFacadeStrategiesFactory>().To<ApiFacadeStrategiesFactory>().InSingletonScope();
            Bind<ILoginStrategy>().To<LoginStrategy>().InSingletonScope();
            Bind<IUpdateChecker>().To<UpdateChecker>().InSingletonScope();
            Bind<IVersionProvider>().To<VersionsProvider>().InSingletonScope();
            Bind<IIssueTypeConversionStrategy>().To<IssueTypeConversionStrategy>().InSingletonScope();
            Bind<IIssueFiltersStrategy>().To<IssueFiltersStrategy>().InSingletonScope();
            Bind<IUserPermissionService>().To<UserPermissionService>().InSingletonScope();
            Bind<IVersionCompatibilityChecker>().To<VersionCompatibilityChecker>().InSingletonScope();
            Bind<IUserFieldMetaData>().To<UserFieldMetaData>().InSingletonScope();
            Bind<IReporterFieldMetaData>().To<ReporterFieldMetaData>().InSingletonScope();
            Bind<ILogWorkService>().To<LogWorkService>().InSingletonScope();
            Bind<IExcelApiFacade>().To<ExcelApiFacade>().InSingletonScope();
            Bind<IUserFieldUtilsStrategyFactory>().To<UserFieldUtilsStrategyFactory>().InSingletonScope();
            // As with the Jira and issue-creation strategies, two implementations share this
            // interface, so it cannot be resolved as one instance.
            Bind<IUserFieldUtilsStrategy>().To<UserFieldUtilsStrategyReporter>().InSingletonScope();
            Bind<IUserFieldUtilsStrategy>().To<UserFieldUtilsStrategyAssignee>().InSingletonScope();
        }
    }
}
