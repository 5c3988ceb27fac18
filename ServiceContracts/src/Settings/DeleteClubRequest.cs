/*
 * Request naming the club to delete by its ShortName.
 */
namespace ServiceContracts.Settings
{
  public class DeleteClubRequest
  {
    public string ShortName { get; set; }
  }
}
