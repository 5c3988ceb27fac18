/*
 * Wraps a received sample and its real sample info into update or delete event args, unlike the
 * variants that build args from a fake sample info.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class InternalParticipantExtensions
    {
        /// <summary>
        /// Wraps a sample and its real sample info; the receiver object itself is not used.
        /// </summary>
        internal static DataInstanceUpdatedEventArgs<TTransport> CreateUpdateEventArgs<TTransport>(this IInternalParticipantWrapper source, TTransport sample, CalviliaSampleInfo sampleInfo)
        {
            return new DataInstanceUpdatedEventArgs<TTransport>(sample, sampleInfo);
        }

        /// <summary>
        /// The receiver here is an IInternalParticipantManager rather than a wrapper, and it is
        /// likewise ignored; it only makes the method callable on that type.
        /// </summary>
        internal static DataInstanceDeletedEventArgs<TTransport> CreateDeletedEventArgs<TTransport>(this IInternalParticipantManager source, TTransport sample, CalviliaSampleInfo sampleInfo)
        {
            return new DataInstanceDeletedEventArgs<TTransport>(sample, sampleInfo);
        }
    }
}
