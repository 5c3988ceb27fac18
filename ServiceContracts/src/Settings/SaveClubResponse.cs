/*
 * Response carrying the club as saved.
 */
namespace ServiceContracts.Settings
{
  public class SaveClubResponse
  {
    public ClubDto SavedClub { get; set; }
  }
}
