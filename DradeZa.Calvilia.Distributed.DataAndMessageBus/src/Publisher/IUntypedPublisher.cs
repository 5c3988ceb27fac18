/*
 * Declares publish and delete operations that take data instances as plain objects.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
	internal interface IUntypedPublisher
	{
		void PublishUntyped(object dataInstance);
		void DeleteUntyped(object dataInstance);
	}
}
