/*
 * Response carrying the element as saved.
 */
namespace ServiceContracts.Settings
{
  public class SaveElementResponse
  {
    public ElementDto Saved { get; set; }
  }
}
