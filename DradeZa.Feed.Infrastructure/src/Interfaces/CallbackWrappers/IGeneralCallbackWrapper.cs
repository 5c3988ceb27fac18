/*
 * Extends the callback wrapper contract by exposing the untyped ReceiveDelegate it wraps, which
 * accepts any IDataTransportType.
 */
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;

namespace DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers
{
    internal interface IGeneralCallbackWrapper : ICallbackWrapper
    {
        ReceiveDelegate GeneralCallbackDelegate { get; }
    }
}
