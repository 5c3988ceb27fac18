/*
 * Carries a sample that ended up on the deletion path to DataInstanceDeleted handlers, together
 * with its DDS metadata: coherent-set identifiers and counters, instance and publication handles,
 * timestamps and virtual-writer identifiers. Only the sample and the two coherent-set flags are
 * public.
 */
using System;
using Renlarex.Dds.Core;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Guid = Renlarex.Dds.Core.Guid;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    public class DataInstanceDeletedEventArgs<TTransportType> : EventArgs,
                                                                IDataInstanceDeletedEventArgs<TTransportType>
    {
        public TTransportType DataSample { get; }

        /// <summary>
        /// True only when both a group GUID is present and the sequence number is positive; a
        /// sequence number of 0 gives false even with a group set.
        /// </summary>
        public bool IsCoherentSetSample =>
            coherentGroupId != Guid.Empty &&
            coherentSequenceNumber > 0;

        /// <summary>
        /// Any non-zero value, positive or negative, counts as incomplete.
        /// </summary>
        public bool IsIncompleteCoherentSet =>
            !groupCoherentSequenceNumber.Equals(0);

        internal Guid coherentGroupId { get; }
        internal long coherentSequenceNumber { get; }
        internal long groupCoherentSequenceNumber { get; }
        internal InstanceHandle instanceHandle { get; }
        internal InstanceHandle publicationHandle { get; }
        internal Omg.Dds.Core.Time sourceTimestamp { get; }
        internal Omg.Dds.Core.Time receptionTimestamp { get; }
        internal Guid originalPublicationVirtualGuid { get; }
        internal long originalPublicationVirtualSequenceNumber { get; }
        internal Guid relatedOriginalPublicationVirtualGuid { get; }
        internal long relatedOriginalPublicationVirtualSequenceNumber { get; }
        internal bool isFirstCoherentSetSample { get; }
        internal bool isLastCoherentSetSample { get; }

    }
}
