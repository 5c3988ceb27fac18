/*
 * Response that carries the competition id and the PDF club and nation flags by inheriting
 * SetClubSettingsRequest.
 */
namespace ServiceContracts.Settings
{
  public class ClubSettingsResponse : SetClubSettingsRequest
  {
  }
}
