/*
 * Request carrying an IsTestMode flag on top of Request.
 */
namespace ServiceContracts.Settings
{
  public class TestModeRequest : Request
  {
    public bool IsTestMode { get; set; }
  }
}
