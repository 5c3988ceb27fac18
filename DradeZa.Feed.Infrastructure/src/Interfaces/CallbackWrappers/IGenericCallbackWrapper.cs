/*
 * Typed counterpart of the callback wrapper; the contravariant T lets a wrapper for a base
 * transport type serve derived ones.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;

internal interface IGenericCallbackWrapper<in T> : ICallbackWrapper where T : IDataTransportType
{
    Action<T> GenericCallbackDelegate { get; }
}
