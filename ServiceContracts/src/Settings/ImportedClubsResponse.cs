/*
 * Club import messages: the request carries XML text and the response carries the clubs read from
 * it.
 */
using System.Collections.Generic;

namespace ServiceContracts.Settings
{
  public class ImportClubsRequest
  {
    public string ImportXml { get; set; }
  }

  public class ImportClubsResponse : Response
  {
    public IEnumerable<ClubDto> Clubs { get; set; }
  }
}
