/*
 * Bundles one run's validation events in a read-only wrapper over the given list, plus the worst
 * severity seen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Schema;

namespace DradeZa.Calvilia.OvrSpecific.OdfSerializer.ClientLib.Validation
{
  public class OdfSchemaValidationResult
  {
    public ReadOnlyCollection<OdfElementValidation> ElementValidations { get; }

    public XmlSeverityType HighestSeverity { get; set; }

    public OdfSchemaValidationResult(IList<OdfElementValidation> validations)
    {
      ElementValidations = new ReadOnlyCollection<OdfElementValidation>(validations);
      // Defaults to Warning even when the list is empty.
      HighestSeverity = XmlSeverityType.Warning;
    }
  }
}
