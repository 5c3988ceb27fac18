namespace ServiceContracts.Validator
{
  /// <summary>
  /// Stores a custom validation supplied as XML.
  /// </summary>
  public class SaveValidationRequest : Request
  {
    public string Xml { get; set; }
  }
}
