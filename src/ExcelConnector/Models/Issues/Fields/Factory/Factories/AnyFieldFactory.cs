/*
 * Turns incoming values of custom-typed fields into display Fields, choosing the case by the part
 * of the schema's custom type after the first colon. Epic links are looked up by name through the
 * API facade, using the epic name field key from the meta service. Calculated text is shown as it
 * arrives, and the parent field is read either raw or, on the cloud platform, from inside a JSON
 * object. Any other custom type gives an empty Field, and outgoing values are always marked
 * NotImplemented.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System.Collections.Generic;
    using ExcelConnector.Api;
    using ExcelConnector.Api.REST.Models;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Services.Interfaces;
    using Newtonsoft.Json;
    using Ninject;

    public class AnyFieldFactory : IFieldFactory
    {
        private readonly IApiFacade apiFacade;
        private readonly IMetaService metaService;

        [Inject]
        public AnyFieldFactory(IApiFacade apiFacade, IMetaService metaService)
        {
            this.apiFacade = apiFacade;
            this.metaService = metaService;
        }

        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            string customType = "";
            // When there is no colon, IndexOf returns -1, so the whole custom string is kept;
            // "x:gh-epic-link" gives "gh-epic-link".
            if (schema.Custom != null) customType = schema.Custom.Substring(schema.Custom.IndexOf(":") + 1);
            switch (customType)
            {
                case "gh-epic-link":
                    string epicName = apiFacade.GetEpicName(field.Value.ToString(), metaService.GetEpicNameFieldKey());
                    return new Field(epicName);

                case "calculated-text-field":
                    string value = field.Value.ToString();
                    return new Field(value);

                case "jpo-custom-field-parent":
                    // On the cloud platform the value is JSON whose Data.Key holds the text;
                    // elsewhere the raw value is the text.
                    var val = !ServerInfo.isCloudPlatform() ? field.Value.ToString() : JsonConvert.DeserializeObject<FieldWithData>(field.Value.ToString()).Data.Key;
                    return new Field(val).RemoveExcelFormulaMarker();

                default:
                    return new Field();
            }
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            return new PreparedField(field.Key).NotImplemented();
        }
    }
}
