/*
 * Holds one schema validation event as a message and its severity, both fixed at construction and
 * read-only afterwards.
 */
using System.Xml.Schema;

namespace DradeZa.Calvilia.OvrSpecific.OdfSerializer.ClientLib.Validation
{
  public class OdfElementValidation
  {
    public string Message { get; }
    
    public XmlSeverityType Severity { get; }

    public OdfElementValidation(string message, XmlSeverityType severity)
    {
      Message = message;
      Severity = severity;
    }
  }
}
