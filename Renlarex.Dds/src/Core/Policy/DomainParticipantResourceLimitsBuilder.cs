using System;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
#pragma warning disable CS0618  // Type or member is obsolete
    /// <summary>
    /// Used to edit all fields of a <see cref="DomainParticipantResourceLimits"/>.
    /// </summary>
    public sealed class DomainParticipantResourceLimitsBuilder
    {
        /// <summary>
        /// Creates a new instance from existing data.
        /// </summary>
        /// <param name="data">Existing data.</param>
        public DomainParticipantResourceLimitsBuilder(
            DomainParticipantResourceLimits data)
        {
            // Copies every setting from the immutable value, so that a builder followed by Build
            // with no edits yields an equal set of limits. A property added to the limits must
            // also be copied here, or it falls back to its default in the next Build.
            LocalWriterAllocation = data.LocalWriterAllocation;
            // AllocationSettings is copied by assignment. Whether later edits to the builder reach
            // the source value depends on whether AllocationSettings is a value type or a
            // reference type.
            LocalReaderAllocation = data.LocalReaderAllocation;
            LocalPublisherAllocation = data.LocalPublisherAllocation;
            LocalSubscriberAllocation = data.LocalSubscriberAllocation;
            LocalTopicAllocation = data.LocalTopicAllocation;
            RemoteWriterAllocation = data.RemoteWriterAllocation;
            RemoteReaderAllocation = data.RemoteReaderAllocation;
            RemoteParticipantAllocation = data.RemoteParticipantAllocation;
            MatchingWriterReaderPairAllocation = data.MatchingWriterReaderPairAllocation;
            MatchingReaderWriterPairAllocation = data.MatchingReaderWriterPairAllocation;
            IgnoredEntityAllocation = data.IgnoredEntityAllocation;
            ContentFilteredTopicAllocation = data.ContentFilteredTopicAllocation;
            ContentFilterAllocation = data.ContentFilterAllocation;
            ReadConditionAllocation = data.ReadConditionAllocation;
            QueryConditionAllocation = data.QueryConditionAllocation;
            OutstandingAsynchronousSampleAllocation = data.OutstandingAsynchronousSampleAllocation;
            FlowControllerAllocation = data.FlowControllerAllocation;
            // Hash bucket counts are copied as given. Any rounding up to a prime size happens
            // later in the middleware, not in this builder.
            LocalWriterHashBuckets = data.LocalWriterHashBuckets;
            LocalReaderHashBuckets = data.LocalReaderHashBuckets;
            LocalPublisherHashBuckets = data.LocalPublisherHashBuckets;
            LocalSubscriberHashBuckets = data.LocalSubscriberHashBuckets;
            LocalTopicHashBuckets = data.LocalTopicHashBuckets;
            RemoteWriterHashBuckets = data.RemoteWriterHashBuckets;
            RemoteReaderHashBuckets = data.RemoteReaderHashBuckets;
            RemoteParticipantHashBuckets = data.RemoteParticipantHashBuckets;
            MatchingWriterReaderPairHashBuckets = data.MatchingWriterReaderPairHashBuckets;
            MatchingReaderWriterPairHashBuckets = data.MatchingReaderWriterPairHashBuckets;
            IgnoredEntityHashBuckets = data.IgnoredEntityHashBuckets;
            ContentFilteredTopicHashBuckets = data.ContentFilteredTopicHashBuckets;
            ContentFilterHashBuckets = data.ContentFilterHashBuckets;
            FlowControllerHashBuckets = data.FlowControllerHashBuckets;
            // The maximum lengths and counts below are plain ints and are not range-checked here.
            // A negative or too-small value passes through the builder unchanged and is only
            // rejected, if at all, when the settings are applied.
            MaxGatherDestinations = data.MaxGatherDestinations;
            ParticipantUserDataMaxLength = data.ParticipantUserDataMaxLength;
            // InterParticipantDataMaxLength is internal, but it is still copied so that a round
            // trip through the builder keeps it.
            InterParticipantDataMaxLength = data.InterParticipantDataMaxLength;
            TopicDataMaxLength = data.TopicDataMaxLength;
            PublisherGroupDataMaxLength = data.PublisherGroupDataMaxLength;
            SubscriberGroupDataMaxLength = data.SubscriberGroupDataMaxLength;
            WriterUserDataMaxLength = data.WriterUserDataMaxLength;
            ReaderUserDataMaxLength = data.ReaderUserDataMaxLength;
            MaxPartitions = data.MaxPartitions;
            MaxPartitionCumulativeCharacters = data.MaxPartitionCumulativeCharacters;
            // DefaultPartitionMatchesAll and AllowNoPartitions are internal flags. They are copied
            // so that Build does not reset them, even though callers outside the assembly cannot
            // set them.
            DefaultPartitionMatchesAll = data.DefaultPartitionMatchesAll;
            AllowNoPartitions = data.AllowNoPartitions;
            TypeCodeMaxSerializedLength = data.TypeCodeMaxSerializedLength;
            TypeObjectMaxSerializedLength = data.TypeObjectMaxSerializedLength;
            SerializedTypeObjectDynamicAllocationThreshold = data.SerializedTypeObjectDynamicAllocationThreshold;
            TypeObjectMaxDeserializedLength = data.TypeObjectMaxDeserializedLength;
            DeserializedTypeObjectDynamicAllocationThreshold = data.DeserializedTypeObjectDynamicAllocationThreshold;
            ContentfilterPropertyMaxLength = data.ContentfilterPropertyMaxLength;
            ChannelSeqMaxLength = data.ChannelSeqMaxLength;
            ChannelFilterExpressionMaxLength = data.ChannelFilterExpressionMaxLength;
            ParticipantPropertyListMaxLength = data.ParticipantPropertyListMaxLength;
            ParticipantPropertyStringMaxLength = data.ParticipantPropertyStringMaxLength;
            WriterPropertyListMaxLength = data.WriterPropertyListMaxLength;
            WriterPropertyStringMaxLength = data.WriterPropertyStringMaxLength;
            ReaderPropertyListMaxLength = data.ReaderPropertyListMaxLength;
            ReaderPropertyStringMaxLength = data.ReaderPropertyStringMaxLength;
            PluginInfoParameterMaxLength = data.PluginInfoParameterMaxLength;
            MaxEndpointGroups = data.MaxEndpointGroups;
            MaxEndpointGroupCumulativeCharacters = data.MaxEndpointGroupCumulativeCharacters;
            TransportInfoListMaxLength = data.TransportInfoListMaxLength;
            // IgnoredEntityReplacement carries no Mutable or Immutable marker, unlike its
            // neighbours.
            IgnoredEntityReplacement = data.IgnoredEntityReplacement;
            RemoteTopicQueryAllocation = data.RemoteTopicQueryAllocation;
            RemoteTopicQueryHashBuckets = data.RemoteTopicQueryHashBuckets;
            WriterDataTagListMaxLength = data.WriterDataTagListMaxLength;
            WriterDataTagStringMaxLength = data.WriterDataTagStringMaxLength;
            ReaderDataTagListMaxLength = data.ReaderDataTagListMaxLength;
            ReaderDataTagStringMaxLength = data.ReaderDataTagStringMaxLength;
            // ShmemRefTransferModeMaxSegments is the only unsigned field, so it cannot hold a
            // negative value.
            ShmemRefTransferModeMaxSegments = data.ShmemRefTransferModeMaxSegments;
        }

        /// <summary>
        /// This constructor leaves every property at its type default: zero, false, or a default
        /// AllocationSettings. The instance is therefore not a usable set of limits until the
        /// fields are filled in, as FromNative-style code would do.
        /// </summary>
        internal DomainParticipantResourceLimitsBuilder()
        {
        }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings LocalWriterAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings LocalReaderAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings LocalPublisherAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings LocalSubscriberAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings LocalTopicAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings RemoteWriterAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings RemoteReaderAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings RemoteParticipantAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings MatchingWriterReaderPairAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings MatchingReaderWriterPairAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings IgnoredEntityAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings ContentFilteredTopicAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings ContentFilterAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings ReadConditionAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings QueryConditionAllocation { get; set; }

        /// <summary>
        /// Minimum value is 1. This is the initial value and the incremental value.
        /// </summary>
        // Mutable
        public AllocationSettings OutstandingAsynchronousSampleAllocation { get; set; }

        /// <summary>
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        // Mutable
        public AllocationSettings FlowControllerAllocation { get; set; }

        /// <summary>
        /// This value may be adjusted upward if needed to achieve prime sizes.
        /// DomainParticipant ignores attempts to shrink this value in a
        /// <see cref="DomainParticipant.Qos"/> after the DomainParticipant has been created.
        /// </summary>
        /// <seealso cref="LocalPublisherHashBuckets"/>
        /// <seealso cref="LocalSubscriberHashBuckets"/>
        /// <seealso cref="LocalTopicHashBuckets"/>
        // Mutable
        public int LocalWriterHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted upward if needed to achieve prime sizes.
        /// DomainParticipant ignores attempts to shrink this value in a
        /// <see cref="DomainParticipant.Qos"/> after the DomainParticipant has been created.
        /// </summary>
        /// <seealso cref="LocalSubscriberHashBuckets"/>
        /// <seealso cref="LocalTopicHashBuckets"/>
        // Mutable
        public int LocalReaderHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted upward if needed to achieve prime sizes.
        /// DomainParticipant ignores attempts to shrink this value in a
        /// <see cref="DomainParticipant.Qos"/> after the DomainParticipant has been created.
        /// </summary>
        /// <seealso cref="LocalSubscriberHashBuckets"/>
        /// <seealso cref="LocalTopicHashBuckets"/>
        // Mutable
        public int LocalPublisherHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted upward if needed to achieve prime sizes.
        /// DomainParticipant ignores attempts to shrink this value in a
        /// <see cref="DomainParticipant.Qos"/> after the DomainParticipant has been created.
        /// </summary>
        /// <seealso cref="LocalTopicHashBuckets"/>
        // Mutable
        public int LocalSubscriberHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted upward if needed to achieve prime sizes.
        /// DomainParticipant ignores attempts to shrink this value in a <see cref="DomainParticipant.Qos"/> after
        /// the DomainParticipant has been created.
        /// </summary>
        // Mutable
        public int LocalTopicHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        /// <seealso cref="RemoteReaderHashBuckets"/>
        /// <seealso cref="RemoteParticipantHashBuckets"/>
        // Immutable
        public int RemoteWriterHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        /// <seealso cref="RemoteParticipantHashBuckets"/>
        // Immutable
        public int RemoteReaderHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int RemoteParticipantHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        /// <seealso cref="MatchingReaderWriterPairHashBuckets"/>
        // Immutable
        public int MatchingWriterReaderPairHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int MatchingReaderWriterPairHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int IgnoredEntityHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ContentFilteredTopicHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ContentFilterHashBuckets { get; set; }

        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int FlowControllerHashBuckets { get; set; }

        /// <summary>
        /// Represents the maximum number of destinations that can be gathered
        /// when sending data.
        /// </summary>
        // Mutable
        public int MaxGatherDestinations { get; set; }

        /// <summary>
        /// This value may be increased (though not automatically) to alleviate out-of-resource
        /// errors when the user data field is large.
        /// </summary>
        // Mutable
        public int ParticipantUserDataMaxLength { get; set; }

        /// <summary>
        /// This value cannot be changed after DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        internal int InterParticipantDataMaxLength { get; set; }

        /// <summary>
        /// This value cannot be changed after DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int TopicDataMaxLength { get; set; }

        /// <summary>
        /// This value may be increased (though not automatically) to alleviate out-of-resource
        /// errors when the group data field size is large.
        /// </summary>
        // Mutable
        public int PublisherGroupDataMaxLength { get; set; }

        /// <summary>
        /// This value may be increased (though not automatically) to alleviate out-of-resource
        /// errors when the group data field size is large.
        /// </summary>
        // Mutable
        public int SubscriberGroupDataMaxLength { get; set; }

        /// <summary>
        /// This value may be increased (though not automatically) to alleviate out-of-resource
        /// errors when the user data field is large.
        /// </summary>
        // Mutable
        public int WriterUserDataMaxLength { get; set; }

        /// <summary>
        /// This value may be increased (though not automatically) to alleviate out-of-resource
        /// errors when the user data field is large.
        /// </summary>
        // Mutable
        public int ReaderUserDataMaxLength { get; set; }

        /// <summary>
        /// Represents the maximum number of <see cref="Policy.Partition"/> names on which
        /// a <see cref="Publisher"/> or <see cref="Subscriber"/> instance are able to
        /// operate.
        /// </summary>
        // Mutable
        public int MaxPartitions { get; set; }

        /// <summary>
        /// Represents the maximum cumulative number of characters referenced by
        /// the collection of <see cref="Policy.Partition"/> names in PublisherQos or SubscriberQos.
        /// </summary>
        // Mutable
        public int MaxPartitionCumulativeCharacters { get; set; }

        /// <summary>
        /// This value cannot be changed after the Entity has been enabled.
        /// </summary>
        // Immutable
        internal bool DefaultPartitionMatchesAll { get; set; }

        /// <summary>
        /// AllowNoPartitions has no documentation, but it is still part of the copied and built
        /// state.
        /// </summary>
        internal bool AllowNoPartitions { get; set; }

        /// <summary>
        /// Maximum size of the serialized TypeCode of a type.
        /// </summary>
        // Mutable
        public int TypeCodeMaxSerializedLength { get; set; }

        /// <summary>
        /// Maximum size of the serialized TypeObject of a type.
        /// </summary>
        // Mutable
        public int TypeObjectMaxSerializedLength { get; set; }

        /// <summary>
        /// Configures dynamic allocation for serialized TypeObjects.
        /// </summary>
        // Mutable
        public int SerializedTypeObjectDynamicAllocationThreshold { get; set; }

        /// <summary>
        /// This value cannot be decremented after the <see cref="DomainParticipant"/> has been enabled.
        /// </summary>
        // Immutable
        public int TypeObjectMaxDeserializedLength { get; set; }

        /// <summary>
        /// This value cannot be decremented after the <see cref="DomainParticipant"/> has been enabled.
        /// </summary>
        // Immutable
        public int DeserializedTypeObjectDynamicAllocationThreshold { get; set; }

        /// <summary>
        /// This value cannot be decremented after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ContentfilterPropertyMaxLength { get; set; }

        /// <summary>
        /// This value cannot be decremented after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ChannelSeqMaxLength { get; set; }

        /// <summary>
        /// This value cannot be decremented after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ChannelFilterExpressionMaxLength { get; set; }

        /// <summary>
        /// May not be less than 0.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ParticipantPropertyListMaxLength { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ParticipantPropertyStringMaxLength { get; set; }

        /// <summary>
        /// May be 0 or positive.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int WriterPropertyListMaxLength { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int WriterPropertyStringMaxLength { get; set; }

        /// <summary>
        /// May be 0 or positive.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ReaderPropertyListMaxLength { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int ReaderPropertyStringMaxLength { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        internal int PluginInfoParameterMaxLength { get; set; }

        /// <summary>
        /// This value may not be less than 0.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int MaxEndpointGroups { get; set; }

        /// <summary>
        /// This value may not be less than 0.
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        // Immutable
        public int MaxEndpointGroupCumulativeCharacters { get; set; }

        /// <summary>
        /// May not be less than 0.
        /// </summary>
        // Mutable
        public int TransportInfoListMaxLength { get; set; }

        /// <summary>
        /// Specifies whether to disable or enable ignored-entity replacement.
        /// </summary>
        public IgnoredEntityReplacementKind IgnoredEntityReplacement { get; set; }

        /// <summary>
        /// Represents the maximum number of remote Topic Queries the middleware
        /// can process at a given time.
        /// 
        /// The initial value is the initial amount of resource allocated, and the incremental
        /// value is the next additional amount that will be allocated if the resource is
        /// exhausted.
        /// </summary>
        /// 
        /// <since>7.0.0</since>
        // Mutable
        public AllocationSettings RemoteTopicQueryAllocation { get; set; }
        /// <summary>
        /// This value may be adjusted to achieve prime sizes.
        /// This value cannot be changed after the DomainParticipant has been enabled.
        /// </summary>
        /// 
        /// <since>7.0.0</since>
        // Immutable
        public int RemoteTopicQueryHashBuckets { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        /// 
        /// <since>7.3.0</since>
        // Immutable
        public int WriterDataTagListMaxLength { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        /// 
        /// <since>7.3.0</since>
        // Immutable
        public int WriterDataTagStringMaxLength { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        /// 
        /// <since>7.3.0</since>
        // Immutable
        public int ReaderDataTagListMaxLength { get; set; }

        /// <summary>
        /// This value may not be decreased after the DomainParticipant has been enabled.
        /// </summary>
        /// 
        /// <since>7.3.0</since>
        // Immutable
        public int ReaderDataTagStringMaxLength { get; set; }

        /// <summary>
        /// This property configures the maximum number of shared memory segments used to store
        /// shared memory references.
        /// </summary>
        /// 
        /// <since>7.3.0</since>
        public uint ShmemRefTransferModeMaxSegments { get; set; }

        /// <summary>
        /// Gets a copy of the data.
        /// </summary>
        /// <remarks>
        /// This method allocates new memory and doesn't throw exceptions.
        /// </remarks>
        /// <returns>New instance.</returns>
        public DomainParticipantResourceLimits Build()
        {
            // The new value reads its fields from this builder, so editing the builder after Build
            // does not change the value already returned.
            return new DomainParticipantResourceLimits(this);
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy. All fields here are ints, bools, enums or
        /// AllocationSettings, so the clone shares nothing mutable, provided AllocationSettings is
        /// a value type.
        /// </summary>
        internal DomainParticipantResourceLimitsBuilder Clone()
        {
            // The cast cannot fail because the class is sealed, so MemberwiseClone always returns
            // this exact type.
            return (DomainParticipantResourceLimitsBuilder)MemberwiseClone();
        }
    }
#pragma warning restore CS0618  // Type or member is obsolete
}
