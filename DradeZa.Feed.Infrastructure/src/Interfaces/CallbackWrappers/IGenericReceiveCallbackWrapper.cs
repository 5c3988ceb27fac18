/*
 * Typed receive-side wrapper exposing its Action<T>; the in modifier lets a wrapper for a base
 * type stand where a derived type is expected.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers
{
    internal interface IGenericReceiveCallbackWrapper<in T> : IReceiveCallbackWrapper where T : IDataTransportType
    {
        Action<T> GenericCallbackDelegate { get; }
    }
}
