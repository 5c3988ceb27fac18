/*
 * Response listing the nations as NationDto values.
 */
using System.Collections.Generic;

namespace ServiceContracts.Settings
{
  public class GetNationsResponse
  {
    public IList<NationDto> Nations { get; set; }
  }
}
