/*
 * Empty request for the current user mode.
 */
namespace ServiceContracts.Settings
{
  public class UserModeRequest
  {
  }
}
