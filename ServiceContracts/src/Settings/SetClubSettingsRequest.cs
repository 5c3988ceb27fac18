/*
 * Club settings for one competition: whether PDFs show the club and whether they show the nation.
 */
namespace ServiceContracts.Settings
{
  public class SetClubSettingsRequest
  {
    public int CompetitionId { get; set; }
    public bool PdfShowClub { get; set; }
    public bool PdfShowNation { get; set; }
  }
}
