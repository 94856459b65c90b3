/*
 * Resolves the Jira REST solution, Server or Cloud, by name from the implementations injected as a
 * list. The first instance of each concrete type is stored under its key at construction; if one
 * is absent, First throws there.
 */
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Api.REST.Exceptions;
using ExcelConnector.Models.Configuration;
using ExcelConnector.Services.Implementations;
using Ninject;

namespace ExcelConnector.Api.REST
{
    public class JiraSolutionMap
    {
        private readonly Dictionary<string, IJiraSolutionRest> _jiraSolutionImplementationDictionary;

        private const string JiraServerSolution = "Server";
        private const string JiraCloudSolution = "Cloud";
        /// <summary>
        /// Public, giving callers "Server" as the default solution name.
        /// </summary>
        public const string JiraDefaultSolution = JiraServerSolution;

        [Inject]
        public JiraSolutionMap(List<IJiraSolutionRest> jiraRestSolutions)
        {
            _jiraSolutionImplementationDictionary = new Dictionary<string, IJiraSolutionRest>()
            {
                { JiraServerSolution, jiraRestSolutions.OfType<JiraServerSolution>().First() },
                { JiraCloudSolution, jiraRestSolutions.OfType<JiraCloudSolution>().First() },
            };
        }

        public IJiraSolutionRest GetJiraSolutionImplementation(string jiraSolution)
        {
            // Keys match case-sensitively, so "cloud" is not found and ends in the exception
            // below. A null name makes TryGetValue throw ArgumentNullException.
            if (_jiraSolutionImplementationDictionary.TryGetValue(jiraSolution, out var strategy))
            {
                return strategy;
            }

            throw new NoJiraRestSolutionImplementationException($"No implementation provided for {jiraSolution}");
        }
    }
}
