/*
 * Export messages mirror the import ones by inheritance: the export request carries the clubs and
 * the export response carries XML text.
 */
namespace ServiceContracts.Settings
{
  public class ExportClubsRequest : ImportClubsResponse
  {
  }

  public class ExportClubsResponse : ImportClubsRequest
  {
  }
}
