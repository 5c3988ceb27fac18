namespace ServiceContracts.Validator
{
  /// <summary>
  /// Removes the stored custom validation with this name.
  /// </summary>
  public class DeleteValidationRequest : Request
  {
    public string Name { get; set; }
  }
}
