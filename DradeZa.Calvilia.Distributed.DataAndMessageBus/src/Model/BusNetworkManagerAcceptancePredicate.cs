/*
 * Declares a predicate that decides from its metadata whether a peer bus network manager is
 * accepted.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	public delegate bool PeerBusNetworkManagerAcceptancePredicate(BusNetworkManagerMetadata metadata);
}
