/*
 * Response carrying the updated element after a scale of value request.
 */
namespace ServiceContracts.Settings
{
  public class ElementScaleOfValueResponse
  {
    #region Properties

    public ElementDto Updated { get; set; }

    #endregion // Properties
  }
}
