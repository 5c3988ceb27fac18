/*
 * Contract returning available IPv4 and IPv6 addresses as separate string sequences.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces
{
    public interface INIC_Reader
    {
        IEnumerable<string> GetAvailableIpV4Addresses();
        IEnumerable<string> GetAvailableIpV6Addresses();
    }
}
