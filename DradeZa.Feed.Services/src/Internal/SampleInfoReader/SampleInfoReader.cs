/*
 * Turns the delivery metadata of one sample into a TsfSampleInfo; the metadata comes from a
 * CalviliaSampleInfo or from an update or delete event. Each constructor only stores a lookup that
 * captures its source. The conversion runs on the first GetSampleInfo call, and its result is kept
 * for later calls. The type parameter only types the event arguments and plays no part when
 * reading a CalviliaSampleInfo.
 */
using System;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Feed.Services.Internal.SampleInfoReader
{
    internal class SampleInfoReader<T> : ISampleInfoReader
    {
        /// <summary>
        /// Set by whichever constructor ran, so each reader is bound to exactly one source.
        /// </summary>
        private readonly Func<TsfSampleInfo> _lookupFunc;
        /// <summary>
        /// GetSampleInfo fills this lazily through ??=. Each converter below returns a new object,
        /// so later calls return that same stored instance.
        /// </summary>
        private TsfSampleInfo _sampleInfo;

        internal SampleInfoReader(CalviliaSampleInfo stdkSampleInfo)
        {
            // The source stays captured in the closure for as long as the reader is kept.
            _lookupFunc = () => GetFromStdkSampleInfo(stdkSampleInfo);
        }

        internal SampleInfoReader(DataInstanceUpdatedEventArgs<T> updatedEventArgs)
        {
            _lookupFunc = () => GetFromUpdatedEventArgs(updatedEventArgs);
        }

        internal SampleInfoReader(DataInstanceDeletedEventArgs<T> deletedEventArgs)
        {
            _lookupFunc = () => GetFromDeletedEventArgs(deletedEventArgs);
        }

        private TsfSampleInfo GetFromUpdatedEventArgs(DataInstanceUpdatedEventArgs<T> updatedEventArgs)
        {
            // SenderId and SenderSequence come from the original-publication GUID and sequence
            // number. The OriginalSender fields come from the related original publication. Nil
            // handles become null rather than a string.
            TsfSampleInfo sampleInfo = new()
            {
                SenderId = updatedEventArgs.originalPublicationVirtualGuid.ToString(),
                SenderSequence = updatedEventArgs.originalPublicationVirtualSequenceNumber,
                OriginalSenderId = updatedEventArgs.relatedOriginalPublicationVirtualGuid.ToString(),
                OriginalSenderSequence = updatedEventArgs.relatedOriginalPublicationVirtualSequenceNumber,
                SendTime = updatedEventArgs.sourceTimestamp.ToDateTime(),
                ReceiveTime = updatedEventArgs.receptionTimestamp.ToDateTime(),
                InstanceHandle = updatedEventArgs.instanceHandle.IsNil() ? null : updatedEventArgs.instanceHandle.ToString(),
                PublicationHandle = updatedEventArgs.publicationHandle.IsNil() ? null : updatedEventArgs.publicationHandle.ToString()
            };
            return sampleInfo;
        }

        private TsfSampleInfo GetFromDeletedEventArgs(DataInstanceDeletedEventArgs<T> deletedEventArgs)
        {
            // Mirrors the update mapping field for field, so the two must be changed together.
            TsfSampleInfo sampleInfo = new()
            {
                SenderId = deletedEventArgs.originalPublicationVirtualGuid.ToString(),
                SenderSequence = deletedEventArgs.originalPublicationVirtualSequenceNumber,
                OriginalSenderId = deletedEventArgs.relatedOriginalPublicationVirtualGuid.ToString(),
                OriginalSenderSequence = deletedEventArgs.relatedOriginalPublicationVirtualSequenceNumber,
                SendTime = deletedEventArgs.sourceTimestamp.ToDateTime(),
                ReceiveTime = deletedEventArgs.receptionTimestamp.ToDateTime(),
                InstanceHandle = deletedEventArgs.instanceHandle.IsNil() ? null : deletedEventArgs.instanceHandle.ToString(),
                PublicationHandle = deletedEventArgs.publicationHandle.IsNil() ? null : deletedEventArgs.publicationHandle.ToString(),
            };
            return sampleInfo;
        }

        private TsfSampleInfo GetFromStdkSampleInfo(CalviliaSampleInfo stdkSampleInfo)
        {
            // Uses the same mapping as the event converters, except that the times come from
            // GetSentTime and GetReceptionTime instead of from converted raw timestamps.
            TsfSampleInfo sampleInfo = new()
            {
                SenderId = stdkSampleInfo.OriginalPublicationVirtualGuid.ToString(),
                SenderSequence = stdkSampleInfo.OriginalPublicationVirtualSequenceNumber,
                OriginalSenderId = stdkSampleInfo.RelatedOriginalPublicationVirtualGuid.ToString(),
                OriginalSenderSequence = stdkSampleInfo.RelatedOriginalPublicationVirtualSequenceNumber,
                SendTime = stdkSampleInfo.GetSentTime(),
                ReceiveTime = stdkSampleInfo.GetReceptionTime(),
                InstanceHandle = stdkSampleInfo.InstanceHandle.IsNil() ? null : stdkSampleInfo.InstanceHandle.ToString(),
                PublicationHandle = stdkSampleInfo.PublicationHandle.IsNil() ? null : stdkSampleInfo.PublicationHandle.ToString()
            };
            return sampleInfo;
        }

        /// <inheritdoc />
        public TsfSampleInfo GetSampleInfo() => _sampleInfo ??= _lookupFunc();
    }
}
