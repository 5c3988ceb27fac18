/*
 * Plain data for a connector between two model elements. For the source and target ends it holds
 * the model name, type, multiplicity and documentation, plus the connector's direction and type.
 */
using System.Xml.Schema;

namespace DradeZa.Feed.Validator.Infrastructure.Model.Xmi
{
    public class XmiInfoConnector
    {
        public string PropertiesDirection { get; set; }

        public string SourceTypeMultiplicity { get; set; }

        public string SourceDocumentation { get; set; }

        public string SourceModelName { get; set; }

        public string TargetTypeMultiplicity { get; set; }

        public string TargetDocumentation { get; set; }

        public string TargetModelName { get; set; }

        public string PropertiesEaType { get; set; }

        public string SourceModelType { get; set; }

        public string TargetModelType { get; set; }
    }
}
