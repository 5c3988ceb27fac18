/*
 * Request naming one element by its Identifier for a scale of value lookup.
 */
namespace ServiceContracts.Settings
{
  public class ElementScaleOfValueRequest
  {
    #region Properties

    public Identifier ElementIdentifier { get; set; }
    #endregion // Properties
  }
}
