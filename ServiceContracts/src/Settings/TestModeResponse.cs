/*
 * Response carrying the IsTestMode flag on top of Response.
 */
namespace ServiceContracts.Settings
{
  public class TestModeResponse : Response
  {
    public bool IsTestMode { get; set; }
  }
}
