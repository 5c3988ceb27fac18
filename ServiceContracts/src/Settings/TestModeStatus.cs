/*
 * Plain holder of the IsTestMode flag.
 */
namespace ServiceContracts.Settings
{
  public class TestModeStatus
  {
    public bool IsTestMode { get; set; }
  }
}
