/*
 * Response listing the clubs as ClubDto values.
 */
using System.Collections.Generic;

namespace ServiceContracts.Settings
{
  public class GetClubsResponse
  {
    public IList<ClubDto> Clubs { get; set; }
  }
}
