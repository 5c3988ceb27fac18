/*
 * Response type for club deletion that adds nothing to Response.
 */
namespace ServiceContracts.Settings
{
  public class DeleteClubResponse : Response
  {
  }
}
