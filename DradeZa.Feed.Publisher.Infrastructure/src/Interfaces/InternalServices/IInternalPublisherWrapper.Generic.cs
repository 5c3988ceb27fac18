/*
 * Typed publisher wrapper for one transport type T, exposing publish and remove calls with typed
 * results, the underlying data publisher and subscriber, a settable sample comparer and a key
 * filter factory.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
    interface IInternalPublisherWrapper<T> : IInternalPublisherWrapper, IInternalParticipantWrapper<T>
     where T : class, IDataTransportType
    {
        IResult<T> Publish(T dataItem);

        IResult<T> Remove(T dataItem);

        IDataSubscriber<T> DataSubscriber { get; }

        IDataPublisher<T> DataPublisher { get; }

        ISampleComparer<T> SampleComparer { get; set; }

        Func<T, ITransportTypeFilter<T>> KeyFilterFactory { get; }
    }
}
