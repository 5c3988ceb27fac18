/*
 * Request that filters clubs by ShortName, on top of Request.
 */
namespace ServiceContracts.Settings
{
  public class GetClubsRequest : Request
  {
    public string ShortName { get; set; }
  }
}
