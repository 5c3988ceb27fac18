/*
 * Response with the matching elements and a map from each element type to its groups.
 */
using System.Collections.Generic;

namespace ServiceContracts.Settings
{
  public class GetElementsResponse
  {
    public IDictionary<ElementTypeDto, IList<ElementGroupDto>> ElementGroups { get; set; }

    public IList<ElementDto> Elements { get; set; }
  }
}
