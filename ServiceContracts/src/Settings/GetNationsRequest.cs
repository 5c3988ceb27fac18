/*
 * Request that filters nations by NocCode, on top of Request.
 */
namespace ServiceContracts.Settings
{
  public class GetNationsRequest : Request
  {
    public string NocCode { get; set; }
  }
}
