/*
 * Extended service holding communication settings and a settable meta-channel multicast group,
 * initialized through a parameterless Initialize.
 */
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;

namespace DradeZa.Feed.Infrastructure.Interfaces
{
    public interface ITsfServiceLocatorConfiguration : IExtendedService, IInitializable
    {
        void Initialize();
        CommunicationSettings CommunicationSettings { get; }
        int MetaChannelMultiCastGroup { get; set; }
    }
}
