/*
 * Finds the one data-transport instance of a type that matches a predicate and projects it.
 * Returns default when nothing matches; SingleOrDefault throws when more than one instance
 * matches.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataImport.Extensions;

public static class DataHandlerExtensions
{
    public static TValue? Select<TDataTransportType, TValue>(this IDataHandler dataHandler, Func<TDataTransportType, bool> selector, Func<TDataTransportType, TValue> projector)
        where TDataTransportType : IDataTransportType
    {
        var item = dataHandler.GetInstances<TDataTransportType>().Where(selector).SingleOrDefault();
        if (item == null)
            return default;

        return projector(item);
    }
}
