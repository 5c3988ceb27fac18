/*
 * Holds one received DDS sample together with the metadata copied from its SampleInfo and the
 * reader it came from, so subscriber callbacks get a single object instead of the middleware's
 * loaned structures. The constructor copies every value at creation time. After that, the instance
 * no longer depends on the SampleInfo it was built from. Coherent-set membership is kept as two
 * bits inside an integer flag word that IsFirstCoherentSetSample and IsLastCoherentSetSample read
 * and write.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Omg.Dds.Core;
using Omg.Dds.Subscription;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "CLS-Compliance")]
    public class CalviliaSampleInfo
    {
        /// <summary>
        /// Bit masks inside _flag; the two bits are independent, so one sample can be marked both
        /// first and last.
        /// </summary>
        private const int FirstCoherentSetSampleFlag = 0x100;
        private const int LastCoherentSetSampleFlag = 0x200;

        /// <summary>
        /// Backing word for Flag and the two coherent-set properties; all three read and write the
        /// same value.
        /// </summary>
        private int _flag;

        /// <summary>
        /// Leaves every property at its default: _flag is 0, so both coherent-set properties read
        /// false, and CoherentSetInfo stays null for good because it has no setter.
        /// </summary>
        public CalviliaSampleInfo()
        {
        }

        public CalviliaSampleInfo(object sample, SampleInfo info, AnyDataReader dataReader)
        {
            // All three arguments are checked before anything is copied, so a failed check leaves
            // no partly filled instance behind.
            Guard.ArgumentNotNull(sample, nameof(sample));
            Guard.ArgumentNotNull(info, nameof(info));
            Guard.ArgumentNotNull(dataReader, nameof(dataReader));

            Sample = sample;
            DataReader = dataReader;
            IsValidData = info.ValidData;
            InstanceHandle = info.InstanceHandle;
            PublicationHandle = info.PublicationHandle;
            SourceTimestamp = info.SourceTimestamp;
            // Each sample identity is split into its writer guid and sequence number, so callers
            // can compare them without touching the middleware's identity type.
            OriginalPublicationVirtualGuid = info.OriginalPublicationVirtualSampleIdentity.WriterGuid;
            OriginalPublicationVirtualSequenceNumber = info.OriginalPublicationVirtualSampleIdentity.SequenceNumber;
            RelatedOriginalPublicationVirtualGuid = info.RelatedOriginalPublicationVirtualSampleIdentity.WriterGuid;
            RelatedOriginalPublicationVirtualSequenceNumber = info.RelatedOriginalPublicationVirtualSampleIdentity.SequenceNumber;
            InstanceState = info.State.Instance;
            ReceptionTimestamp = info.ReceptionTimestamp;
            // The flag word is copied only when coherent-set information is present; otherwise
            // _flag stays 0 and both coherent-set properties report false.
            if (info.CoherentSetInfo != null)
            {
                _flag = info.Flag;
                CoherentSetInfo = info.CoherentSetInfo;
            }
        }

        /// <summary>
        /// Holds whatever object the creator passed: the listeners store a transport-type instance,
        /// while RemoteCommandSubscriber stores the sample's string text.
        /// </summary>
        public object Sample { get; internal set; }

        [CLSCompliant(false)]
        public AnyDataReader DataReader { get; internal set; }

        public bool IsValidData { get; internal set; }

        [CLSCompliant(false)]
        public InstanceHandle InstanceHandle { get; internal set; }

        [CLSCompliant(false)]
        public InstanceHandle PublicationHandle { get; internal set; }

        [CLSCompliant(false)]
        public Time SourceTimestamp { get; internal set; }

        [CLSCompliant(false)]
        public Time ReceptionTimestamp { get; internal set; }

        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "Existing name used")]
        [CLSCompliant(false)]
        public Renlarex.Dds.Core.Guid OriginalPublicationVirtualGuid { get; internal set; }

        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "Existing name used")]
        [CLSCompliant(false)]
        public long OriginalPublicationVirtualSequenceNumber { get; internal set; }

        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "Existing name used")]
        [CLSCompliant(false)]
        public Renlarex.Dds.Core.Guid RelatedOriginalPublicationVirtualGuid { get; internal set; }

        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "Existing name used")]
        [CLSCompliant(false)]
        public long RelatedOriginalPublicationVirtualSequenceNumber { get; internal set; }

        [CLSCompliant(false)]
        public InstanceState InstanceState { get; internal set; }

        /// <summary>
        /// Raw flag word. Setting it replaces both coherent-set bits together with any other bits.
        /// </summary>
        public int Flag
        {
            get => _flag;
            internal set => _flag = value;
        }

        /// <summary>
        /// Example: with Flag 0x300 both coherent-set properties are true; setting this one to
        /// false clears only 0x100 and leaves Flag at 0x200.
        /// </summary>
        public bool IsFirstCoherentSetSample
        {
            get => (_flag & FirstCoherentSetSampleFlag) != 0;
            internal set
            {
                if (value)
                {
                    _flag |= FirstCoherentSetSampleFlag;
                }
                else
                {
                    _flag &= ~FirstCoherentSetSampleFlag;
                }
            }
        }

        /// <summary>
        /// Works like IsFirstCoherentSetSample, but on bit 0x200; the other bits are left
        /// untouched.
        /// </summary>
        public bool IsLastCoherentSetSample
        {
            get => (_flag & LastCoherentSetSampleFlag) != 0;
            internal set
            {
                if (value)
                {
                    _flag |= LastCoherentSetSampleFlag;
                }
                else
                {
                    _flag &= ~LastCoherentSetSampleFlag;
                }
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Get-only, so it can be filled only by the three-argument constructor.
        /// </summary>
        [CLSCompliant(false)]
        public CoherentSetInfo CoherentSetInfo { get; }
#pragma warning restore IDE1006 // Naming Styles
    }
}
