/*
 * Pairs a FieldData with two flags, an epic-link dependency and whether to show the field. Both
 * start as false until set.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class FieldWithData
    {
        private bool hasEpicLinkFieldDependency = false;
        private bool showField = false;
        private FieldData data;

        public bool HasEpicLinkFieldDependency { get => hasEpicLinkFieldDependency; set => hasEpicLinkFieldDependency = value; }
        public bool ShowField { get => showField; set => showField = value; }
        public FieldData Data { get => data; set => data = value; }
    }
}
