namespace ServiceContracts.Validator
{
  /// <summary>
  /// Fetches the XML of the custom validation with this name.
  /// </summary>
  public class GetValidationXmlRequest : Request
  {
    public string Name { get; set; }
  }

  public class GetValidationXmlResponse : Response
  {
    public string Xml { get; set; }
  }
}
