/*
 * Response carrying a list of warmup groups through a virtual property.
 */
using System.Collections.Generic;

namespace ServiceContracts.TimeSchedule
{
    public class GetWarmupGroupsResponse : Response
    {
        public virtual IList<WarmupGroupDto> WarmupGroups { get; set; }
    }
}
