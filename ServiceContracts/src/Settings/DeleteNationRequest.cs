/*
 * Request naming the nation to delete by its NocCode.
 */
namespace ServiceContracts.Settings
{
  public class DeleteNationRequest
  {
    public string NocCode { get; set; }
  }
}
