/*
 * Factory whose Create call returns an internal bulk operation object.
 */
namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IBulkOperationFactory
	{
		IInternalBulkOperation Create();
	}
}
