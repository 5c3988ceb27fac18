/*
 * Contract for narrowing available IP address strings by one filter kind, with new configuration
 * applied through Reinitialize.
 */
using DradeZa.Feed.Infrastructure.Models.NIC_Filter;

namespace DradeZa.Feed.Infrastructure.Interfaces
{
    public interface INIC_FilterService : IInitializable
    {
        void Initialize(NicFilterConfig config);
        void Reinitialize(NicFilterConfig config);
        IEnumerable<string> GetFilteredNIC(IEnumerable<string> availableIps, NIC_FilterKind applicableFilter);
    }
}
