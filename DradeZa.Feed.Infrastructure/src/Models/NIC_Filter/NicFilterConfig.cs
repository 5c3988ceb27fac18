/*
 * Address filter lists for each filter kind, plus MaxAddresses, a byte that defaults to 1 and
 * can't exceed 255.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Models.NIC_Filter
{
    public class NicFilterConfig
    {
        public IEnumerable<string> IpV4NicFilter { get; set; }
        public IEnumerable<string> IpV6NicFilter { get; set; }
        public IEnumerable<string> IpV4WanNicFilter { get; set; }
        public byte MaxAddresses { get; set; } = 1;
    }
}
