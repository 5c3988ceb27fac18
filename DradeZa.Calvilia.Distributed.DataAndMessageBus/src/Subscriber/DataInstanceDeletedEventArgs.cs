/*
 * Builds the event arguments for a deleted data instance by copying the sample and the fields of
 * its CalviliaSampleInfo into read-only properties when the object is created. After construction
 * nothing reads the info again. Only the sample and the two coherent-set flags are public; the
 * handles, timestamps, virtual publication identities and coherent-set numbers stay internal. The
 * coherent-set fields are filled only when the info carries coherent-set information; otherwise
 * they keep their default values.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Renlarex.Dds.Core;
using Omg.Dds.Core;
using DradeZa.Calvilia.Base.Utility;
using Guid = Renlarex.Dds.Core.Guid;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    public class DataInstanceDeletedEventArgs<TTransportType> : EventArgs, IDataInstanceDeletedEventArgs<TTransportType>
    {
        public TTransportType DataSample { get; }

        public bool IsCoherentSetSample { get; }

        public bool IsIncompleteCoherentSet { get; }

        // internal to handle related publication fields
        internal Guid coherentGroupId { get; }
        internal long coherentSequenceNumber { get; }
        internal long groupCoherentSequenceNumber { get; }
        internal InstanceHandle instanceHandle { get; }
        internal InstanceHandle publicationHandle { get; }
        internal Time sourceTimestamp { get; }
        internal Time receptionTimestamp { get; }
        internal Guid originalPublicationVirtualGuid { get; }
        internal long originalPublicationVirtualSequenceNumber { get; }
        internal Guid relatedOriginalPublicationVirtualGuid { get; }
        internal long relatedOriginalPublicationVirtualSequenceNumber { get; }
        internal bool isFirstCoherentSetSample { get; }
        internal bool isLastCoherentSetSample { get; }

        internal DataInstanceDeletedEventArgs(TTransportType sample, CalviliaSampleInfo info)
        {
            // The info is checked here, before any of its members are read. The sample is not
            // checked, so a reference-type sample may be null.
            Guard.ArgumentNotNull(info, nameof(info));
            DataSample = sample;
            instanceHandle = info.InstanceHandle;
            publicationHandle = info.PublicationHandle;
            sourceTimestamp = info.SourceTimestamp;
            receptionTimestamp = info.ReceptionTimestamp;

            // Two identity pairs are copied: one for the original publication and one for the
            // related original publication. Each pair is a Guid and a sequence number, taken from
            // the info unchanged.
            originalPublicationVirtualGuid = info.OriginalPublicationVirtualGuid;
            originalPublicationVirtualSequenceNumber = info.OriginalPublicationVirtualSequenceNumber;

            relatedOriginalPublicationVirtualGuid = info.RelatedOriginalPublicationVirtualGuid;
            relatedOriginalPublicationVirtualSequenceNumber = info.RelatedOriginalPublicationVirtualSequenceNumber;

            // A null CoherentSetInfo means the sample is outside any coherent set. In that case
            // IsIncompleteCoherentSet, the first and last flags stay false, the sequence numbers
            // stay 0, and coherentGroupId keeps its type's default.
            IsCoherentSetSample = info.CoherentSetInfo != null;
            if (IsCoherentSetSample)
            {
                IsIncompleteCoherentSet = info.CoherentSetInfo.IncompleteCoherentSet;
                coherentGroupId = info.CoherentSetInfo.GroupGuid;
                coherentSequenceNumber = info.CoherentSetInfo.CoherentSetSequenceNumber;
                groupCoherentSequenceNumber = info.CoherentSetInfo.GroupCoherentSetSequenceNumber;
                // The first and last flags are read from the info itself rather than from
                // CoherentSetInfo. They are still copied only inside this branch, so a sample
                // outside any coherent set reports false for both.
                isFirstCoherentSetSample = info.IsFirstCoherentSetSample;
                isLastCoherentSetSample = info.IsLastCoherentSetSample;
            }
        }
    }
}
