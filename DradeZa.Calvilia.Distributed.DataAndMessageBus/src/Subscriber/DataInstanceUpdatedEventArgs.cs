/*
 * Builds the event arguments for an updated data instance by copying the sample and the fields of
 * its CalviliaSampleInfo into read-only properties at construction. Only the sample and the two
 * coherent-set flags are public; the handles, timestamps, virtual publication identities and
 * coherent-set numbers stay internal. The coherent-set fields are copied only when the info
 * carries coherent-set information, and otherwise keep their defaults.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Renlarex.Dds.Core;
using Omg.Dds.Core;
using Guid = Renlarex.Dds.Core.Guid;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    public class DataInstanceUpdatedEventArgs<TTransportType> : EventArgs, IDataInstanceUpdatedEventArgs<TTransportType>
    {
        public TTransportType DataSample { get; }

        public bool IsCoherentSetSample { get; }

        public bool IsIncompleteCoherentSet { get; }

        // internal to handle related publication fields
        internal Guid coherentGroupGuid { get; }
        internal long coherentSequenceNumber { get; }
        internal long groupCoherentSequenceNumber { get;  }
        internal InstanceHandle instanceHandle { get;  }
        internal InstanceHandle publicationHandle { get;  }
        internal Time sourceTimestamp { get;  }
        internal Time receptionTimestamp { get;  }
        internal Guid originalPublicationVirtualGuid { get; }
        internal long originalPublicationVirtualSequenceNumber { get; }
        internal Guid relatedOriginalPublicationVirtualGuid { get; }
        internal long relatedOriginalPublicationVirtualSequenceNumber { get; }
        internal bool isFirstCoherentSetSample { get; }
        internal bool isLastCoherentSetSample { get; }

        internal DataInstanceUpdatedEventArgs(TTransportType sample, CalviliaSampleInfo info)
        {
            // The info has no explicit null check here. A null info fails with a
            // NullReferenceException at the first member read below; the sample itself may be
            // null.
            DataSample = sample;
            instanceHandle = info.InstanceHandle;
            publicationHandle = info.PublicationHandle;
            sourceTimestamp = info.SourceTimestamp;
            receptionTimestamp = info.ReceptionTimestamp;

            originalPublicationVirtualGuid = info.OriginalPublicationVirtualGuid;
            originalPublicationVirtualSequenceNumber = info.OriginalPublicationVirtualSequenceNumber;

            relatedOriginalPublicationVirtualGuid = info.RelatedOriginalPublicationVirtualGuid;
            relatedOriginalPublicationVirtualSequenceNumber = info.RelatedOriginalPublicationVirtualSequenceNumber;

            // A null CoherentSetInfo marks a sample outside any coherent set. Then
            // IsIncompleteCoherentSet, isFirstCoherentSetSample and isLastCoherentSetSample stay
            // false, both sequence numbers stay 0, and coherentGroupGuid keeps its default.
            IsCoherentSetSample = info.CoherentSetInfo != null;
            if (IsCoherentSetSample)
            {
                IsIncompleteCoherentSet = info.CoherentSetInfo.IncompleteCoherentSet;
                coherentGroupGuid = info.CoherentSetInfo.GroupGuid;
                coherentSequenceNumber = info.CoherentSetInfo.CoherentSetSequenceNumber;
                groupCoherentSequenceNumber = info.CoherentSetInfo.GroupCoherentSetSequenceNumber;
                // These two flags come from the info rather than from CoherentSetInfo, but they
                // are still set only for coherent-set samples.
                isFirstCoherentSetSample = info.IsFirstCoherentSetSample;
                isLastCoherentSetSample = info.IsLastCoherentSetSample;
            }
        }
    }
}
