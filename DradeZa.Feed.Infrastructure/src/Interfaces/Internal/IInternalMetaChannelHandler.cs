/*
 * Internal meta-channel handler that can be reconfigured and carries a settable multicast group.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces.Internal;

internal interface IInternalMetaChannelHandler : IMetaChannelHandler, IAbstractBusHandler, I_InternalService
{
    void Reconfigure();

    int MetaChannelMultiCastGroup { get; set; }
}
