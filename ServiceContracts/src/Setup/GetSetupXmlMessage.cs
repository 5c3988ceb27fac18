/*
 * Setup XML messages: the request names a setup, and the response carries its XML text.
 */
namespace ServiceContracts.Setup
{
  public class GetSetupXmlRequest : Request
  {
    public string Name { get; set; }
  }

  public class GetSetupXmlResponse : Response
  {
    public string Xml { get; set; }
  }
}
