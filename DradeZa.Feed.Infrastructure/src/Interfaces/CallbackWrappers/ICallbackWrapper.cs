/*
 * Declares one Invoke method that hands a transport data item to whatever callback an
 * implementation wraps.
 */
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
namespace DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;

internal interface ICallbackWrapper
{
    void Invoke(IDataTransportType dataItem);
}
