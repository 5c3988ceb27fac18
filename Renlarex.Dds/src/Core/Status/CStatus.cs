using Omg.Dds.Core.Status;
using RefDefaults = Renlarex.Dds.NativeInterface.Generated;
using NetValueTuple = System.ValueTuple;
using EventCountInt = Omg.Dds.Core.Status.EventCount<System.Int32>;

namespace Renlarex.Dds.Core.Status
{
    using System;
    using System.Linq;
    using Omg.Dds.Core.Status;
    using Renlarex.Dds.NativeInterface.Helpers;

    /// <summary>
    ///
    /// The offered_deadline_missed status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Publication.IPublisher"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class OfferedDeadlineMissedStatus : IEquatable<OfferedDeadlineMissedStatus>
    {

        /// <summary>
        ///
        /// The total cumulative number of offered deadline periods elapsed
        /// during which a data instance failed to be written within the
        /// expected period.
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The handle to the last data instance write for which an offered
        /// deadline was missed.
        ///
        /// </summary>
        public InstanceHandle LastInstanceHandle { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal OfferedDeadlineMissedStatus(
    ref RefDefaults.DDS_OfferedDeadlineMissedStatus native)
        {
            // Assigning a tuple to EventCountInt relies on a conversion that EventCountInt
            // defines. The first element is the running total and the second is the change field
            // from the same native status.
            this.TotalCount = 
                (native.total_count, native.total_count_change);
            // The handle is built from the native field passed by reference. Only managed
            // properties are assigned here, so this object keeps no reference to native once the
            // constructor returns.
            this.LastInstanceHandle = new InstanceHandle(
    ref native.last_instance_handle);
        }

        /// <summary>
        /// The `as` cast turns both a null argument and an argument of another type into null, so
        /// both yield false instead of throwing.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as OfferedDeadlineMissedStatus);
        }

        public override int GetHashCode()
        {
            // Hashes exactly the two members that Equals compares, so equal statuses always get
            // equal hashes.
            return System.HashCode.Combine(this.TotalCount, this.LastInstanceHandle);
        }

        public bool Equals(OfferedDeadlineMissedStatus other)
        {
            if (other == null)
            {
                return false;
            }

            // This is only a shortcut. The member comparison below would give the same result for
            // the same instance.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.TotalCount.Equals(other.TotalCount)
                && this.LastInstanceHandle.Equals(other.LastInstanceHandle);
        }

	public override string ToString()
	{
	    // Only the total is printed and the handle is left out, so two different statuses can
	    // produce the same text. Do not compare or parse this string.
	    return $"[Total = {this.TotalCount}, ...]";
	}

    }


    /// <summary>
    ///
    /// The offered_incompatible_qos status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Publication.IPublisher"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class OfferedIncompatibleQosStatus : IEquatable<OfferedIncompatibleQosStatus>
    {

        /// <summary>
        ///
        /// The total cumulative number of times this writer has discovered
        /// readers incompatible with its [DataWriterQos](#dds::core::status::offered_incompatible_qos).
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The QoS policy that was discovered to be incompatible the last time
        /// an incompatibility was detected.
        ///
        /// </summary>
        public Type LastPolicy { get; }

        /// <summary>
        ///
        /// A summary indicating the QoS policies that have caused
        /// incompatibilities and the number of times that each policy has been
        /// the cause.
        ///
        /// </summary>
        /// 
        public System.Collections.Immutable.ImmutableDictionary<Type, int> Policies { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal OfferedIncompatibleQosStatus(
    ref RefDefaults.DDS_OfferedIncompatibleQosStatus native)
        {
            this.TotalCount =  new EventCountInt(native.total_count,
                                                   native.total_count_change);
    
            // Maps the native policy id to a managed Type. What an id with no matching policy
            // produces is decided by PolicyHelper.
            this.LastPolicy =
                Renlarex.Dds.NativeInterface.Helpers.PolicyHelper.GetPolicyTypeFromId(
                    native.last_policy_id);

            // Converts the native per-policy count sequence into an immutable map from policy Type
            // to the number of times that policy was the cause. The map cannot change after
            // construction.
            this.Policies =
                Renlarex.Dds.NativeInterface.Helpers.PolicyHelper.GetPoliciesFromPolicyCountSeq(
    ref native.policies);
        }

	/// <summary>
	/// The policy map contributes only its entry count, not its contents. This stays consistent
	/// with Equals, because equal maps always have the same count. Statuses that differ only in
	/// per-policy numbers share a hash: {A: 2} and {A: 3} both add a count of 1.
	/// </summary>
	public override int GetHashCode() 
	{
          System.HashCode hash = new System.HashCode();
          hash.Add(this.TotalCount);
          hash.Add(this.LastPolicy);
          hash.Add(this.Policies.Count);
          return hash.ToHashCode();
        }

	public override bool Equals(object other) 
	{
          return Equals(other as OfferedIncompatibleQosStatus);
        }

	public bool Equals(OfferedIncompatibleQosStatus other) 
	{
          if(other == null) 
	  {
            return false;
          }

          if(ReferenceEquals(this, other)) 
	  {
            return true;
          }

          // Policies are compared pair by pair (key and count) in enumeration order through
          // SequenceEqual, not by dictionary lookup. LastPolicy uses the Type equality operator.
          return this.TotalCount.Equals(other.TotalCount)
            && (this.LastPolicy == other.LastPolicy)
            && (this.Policies.SequenceEqual(other.Policies));
        }

        public override string ToString()
        {
            // The policy map is left out of the text.
            return $"[TotalCount = {this.TotalCount}, LastPolicy = {this.LastPolicy}, ...]";
        }

    }


    /// <summary>
    ///
    /// The reliable_reader_activity_changed status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Publication.IPublisher"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class ReliableReaderActivityChangedStatus : IEquatable<ReliableReaderActivityChangedStatus>
    {

        /// <summary>
        ///
        /// The number of times a new reader has become active. The relevant
        /// last change count feed is affected by notifications with changes to
        /// [ReliableReaderActivityChangedStatus.InactiveCount](#dds::core::status::reliable_reader_activity_changed_status).
        /// 
        ///
        /// </summary>
        public EventCountInt ActiveCount { get; }

        /// <summary>
        ///
        /// The number of times a reader has become inactive. The relevant last
        /// change count feed is affected by notifications with changes to
        /// [ReliableReaderActivityChangedStatus.ActiveCount](#dds::core::status::reliable_reader_activity_changed_status).
        /// 
        ///
        /// </summary>
        public EventCountInt InactiveCount { get; }

        /// <summary>
        ///
        /// Handle to the last reader that changed its status.
        ///
        /// </summary>
        public InstanceHandle LastInstanceHandle { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal ReliableReaderActivityChangedStatus(
    ref RefDefaults.DDS_ReliableReaderActivityChangedStatus native)
        {
            // Active and inactive counts come from separate native pairs, and each keeps its own
            // change value. Swapping fields between the pairs would mix unrelated events.
            this.ActiveCount =   (native.active_count,
                                    native.active_count_change);
            this.InactiveCount =  (native.inactive_count,
                                    native.inactive_count_change);
            this.LastInstanceHandle = new InstanceHandle(
    ref native.last_instance_handle);
        }

        /// <summary>
        /// Includes LastInstanceHandle, which ToString omits, so the hash can differ where the
        /// printed text is the same.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = new System.HashCode();
            hash.Add(this.ActiveCount);
            hash.Add(this.InactiveCount);
            hash.Add(this.LastInstanceHandle);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as ReliableReaderActivityChangedStatus);
        }

        public bool Equals(ReliableReaderActivityChangedStatus other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                    return true;
            }

            // All three members must match. Two statuses with the same counts but different reader
            // handles are not equal.
            return this.ActiveCount.Equals(other.ActiveCount)
                && this.InactiveCount.Equals(other.InactiveCount)
                && this.LastInstanceHandle.Equals(other.LastInstanceHandle);
        }

        public override string ToString()
        {
            // The reader handle is not printed, so equal text does not imply equal statuses.
            return $"[ActiveCount = {this.ActiveCount}, InactiveCount = {this.InactiveCount}]";
        }

    }


    /// <summary>
    ///
    /// The reliable_writer_cache_changed status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Publication.IPublisher"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class ReliableWriterCacheChangedStatus : IEquatable<ReliableWriterCacheChangedStatus>
    {

        /// <summary>
        ///
        /// Last change count feed affected by notifications for
        /// [EmptyReliableWriterCache](#dds::core::status::reliable_writer_cache_changed::empty_reliable_writer_cache).
        /// 
        ///
        /// </summary>
        public EventCountInt EmptyReliableWriterCache { get; }

        /// <summary>
        ///
        /// Last change count feed affected by notifications for
        /// [FullReliableWriterCache](#dds::core::status::reliable_writer_cache_changed::full_reliable_writer_cache).
        /// 
        ///
        /// </summary>
        public EventCountInt FullReliableWriterCache { get; }

        /// <summary>
        ///
        /// Last change count feed affected by notifications for
        /// [LowWatermarkReliableWriterCache](#dds::core::status::reliable_writer_cache_changed::low_watermark_reliable_writer_cache).
        /// 
        ///
        /// </summary>
        public EventCountInt LowWatermarkReliableWriterCache { get; }

        /// <summary>
        ///
        /// Last change count feed affected by notifications for
        /// [HighWatermarkReliableWriterCache](#dds::core::status::reliable_writer_cache_changed::high_watermark_reliable_writer_cache).
        /// 
        ///
        /// </summary>
        public EventCountInt HighWatermarkReliableWriterCache { get; }

        /// <summary>
        ///
        /// Number of unacknowledged samples in the writer cache.
        ///
        /// </summary>
        public int UnacknowledgedSampleCount { get; }

        /// <summary>
        ///
        /// Peak value of unacknowledged samples in the writer cache.
        ///
        /// </summary>
        public int UnacknowledgedSampleCountPeak { get; }

        /// <summary>
        ///
        /// Number of previously written samples that were not acknowledged and
        /// were replaced in the writer cache.
        ///
        /// </summary>
        public long ReplacedUnacknowledgedSampleCount { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal ReliableWriterCacheChangedStatus(
    ref RefDefaults.DDS_ReliableWriterCacheChangedStatus native)
        {
            // Each of the four cache event counts is read from its own nested native count struct,
            // with total and change taken together. Taking the total from one nested struct and
            // the change from another would pair numbers from different events.
            this.EmptyReliableWriterCache =
(native.empty_reliable_writer_cache.total_count,
                native.empty_reliable_writer_cache.total_count_change);
            this.FullReliableWriterCache =
(native.full_reliable_writer_cache.total_count,
                native.full_reliable_writer_cache.total_count_change);
            this.LowWatermarkReliableWriterCache =
(native.low_watermark_reliable_writer_cache.total_count,
                native.low_watermark_reliable_writer_cache.total_count_change);
            this.HighWatermarkReliableWriterCache =
(native.high_watermark_reliable_writer_cache.total_count,
                native.high_watermark_reliable_writer_cache.total_count_change);
            // The last three members are plain numbers with no change part. The replaced count is
            // a long, while the other two are int.
            this.UnacknowledgedSampleCount =
(native.unacknowledged_sample_count);
            this.UnacknowledgedSampleCountPeak =
(native.unacknowledged_sample_count_peak);
            this.ReplacedUnacknowledgedSampleCount =
(native.replaced_unacknowledged_sample_count);
        }

        /// <summary>
        /// All seven members are hashed, matching the seven that Equals compares. A member added to
        /// one method must be added to the other, or equal objects could hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = new System.HashCode();
            hash.Add(this.EmptyReliableWriterCache);
            hash.Add(this.FullReliableWriterCache);
            hash.Add(this.LowWatermarkReliableWriterCache);
            hash.Add(this.HighWatermarkReliableWriterCache);
            hash.Add(this.UnacknowledgedSampleCount);
            hash.Add(this.UnacknowledgedSampleCountPeak);
            hash.Add(this.ReplacedUnacknowledgedSampleCount);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as ReliableWriterCacheChangedStatus);
        }

        public bool Equals(ReliableWriterCacheChangedStatus other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The four event counts are compared through EventCountInt.Equals, and the three plain
            // numbers with ==.
            return this.EmptyReliableWriterCache.Equals(other.EmptyReliableWriterCache)
                && this.FullReliableWriterCache.Equals(other.FullReliableWriterCache)
                && this.LowWatermarkReliableWriterCache.Equals(other.LowWatermarkReliableWriterCache)
                && this.HighWatermarkReliableWriterCache.Equals(other.HighWatermarkReliableWriterCache)
                && (this.UnacknowledgedSampleCount == other.UnacknowledgedSampleCount)
                && (this.UnacknowledgedSampleCountPeak == other.UnacknowledgedSampleCountPeak)
                && (this.ReplacedUnacknowledgedSampleCount == other.ReplacedUnacknowledgedSampleCount);
        }
        public override string ToString()
        {
            // Only the current unacknowledged count is printed. The watermark counts, the peak and
            // the replaced count are left out.
            return $"[UnacknowledgedSampleCount = {this.UnacknowledgedSampleCount}, ...]";
        }
    }


    /// <summary>
    ///
    /// The requested_deadline_missed status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Subscription.ISubscriber"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class RequestedDeadlineMissedStatus : IEquatable<RequestedDeadlineMissedStatus>
    {

        /// <summary>
        ///
        /// The total cumulative number of times that a deadline period is
        /// expected to pass and a data instance fails to be received within
        /// that deadline period.
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The handle to the last data instance received for which a requested
        /// deadline was missed.
        ///
        /// </summary>
        public InstanceHandle LastInstanceHandle { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal RequestedDeadlineMissedStatus(
    ref RefDefaults.DDS_RequestedDeadlineMissedStatus native)
        {
            // Total and change are read from the same native status, so together they describe a
            // single reading.
            this.TotalCount =  new EventCountInt(native.total_count,
                                                   native.total_count_change);
            this.LastInstanceHandle = new InstanceHandle(
                native.last_instance_handle);
        }

        /// <summary>
        /// Hashes the same two members that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = new System.HashCode();
            hash.Add(this.TotalCount);
            hash.Add(this.LastInstanceHandle);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as RequestedDeadlineMissedStatus);
        }

        public bool Equals(RequestedDeadlineMissedStatus other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.TotalCount.Equals(other.TotalCount)
                && this.LastInstanceHandle.Equals(other.LastInstanceHandle);
        }

        public override string ToString()
        {
            // The handle is left out of the text.
            return $"[TotalCount = {this.TotalCount}, ...]";
        }

    }


    /// <summary>
    ///
    /// The requested_incompatible_qos status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Subscription.ISubscriber"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class RequestedIncompatibleQosStatus :
	IEquatable<RequestedIncompatibleQosStatus>
    {

        /// <summary>
        ///
        /// The total cumulative number of times this reader has discovered
        /// writers incompatible with its [DataReaderQos](#dds::sub::qos::data_reader_qos).
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The QoS policy that was discovered to be incompatible the last time
        /// an incompatibility was detected.
        ///
        /// </summary>
        public Type LastPolicy { get; }

        /// <summary>
        ///
        /// A summary indicating the QoS policies that have caused some
        /// incompatibility and the number of times that each policy has been
        /// the cause.
        ///
        /// </summary>
        /// 
        public System.Collections.Immutable.ImmutableDictionary<Type, int> Policies { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal RequestedIncompatibleQosStatus(
    ref RefDefaults.DDS_RequestedIncompatibleQosStatus native)
        {
            // Total and change come from one native reading, as in the offered variant above.
            this.TotalCount = new EventCountInt(native.total_count,
                                                   native.total_count_change);
    
            this.LastPolicy =
                Renlarex.Dds.NativeInterface.Helpers.PolicyHelper.GetPolicyTypeFromId(
                    native.last_policy_id);

            // The result is an immutable map from policy Type to cause count. It is not linked to
            // native after construction.
            this.Policies =
                Renlarex.Dds.NativeInterface.Helpers.PolicyHelper.GetPoliciesFromPolicyCountSeq(
    ref native.policies);
        }

	/// <summary>
	/// As in the offered variant, only the entry count of Policies is hashed. Equal maps always
	/// agree on it, so the hash stays consistent with Equals.
	/// </summary>
	public override int GetHashCode() 
	{
          System.HashCode hash = new System.HashCode();
          hash.Add(this.TotalCount);
          hash.Add(this.LastPolicy);
          hash.Add(this.Policies.Count);

          return hash.ToHashCode();
        }

	public override bool Equals(object other) 
	{
          return Equals(other as RequestedIncompatibleQosStatus);
        }

	public bool Equals(RequestedIncompatibleQosStatus other) 
	{
          if(other == null) 
	  {
            return false;
          }

          if(ReferenceEquals(this, other)) 
          {
            return true;
          }

          // Policies are compared entry by entry in enumeration order, with key and count both
          // required to match.
          return this.TotalCount.Equals(other.TotalCount)
            && (this.LastPolicy == other.LastPolicy)
            && (this.Policies.SequenceEqual(other.Policies));
        }

	public override string ToString()
	{
	    // The policy map is left out of the text.
	    return $"[TotalCount = {this.TotalCount}, LastPolicy = {this.LastPolicy}, ...]";
	}
    }


    /// <summary>
    ///
    /// The sample_lost status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Subscription.ISubscriber"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class SampleLostStatus : IEquatable<SampleLostStatus>
    {

        /// <summary>
        ///
        /// The total cumulative number of samples that have been lost.
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The reason that the last sample was reported lost.
        ///
        /// </summary>
        public SampleLostStatusKind LastReason { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal SampleLostStatus(
    ref RefDefaults.DDS_SampleLostStatus native)
        {
            this.TotalCount =  new EventCountInt(native.total_count,
                                                   native.total_count_change);
            // The enum cast does not check the value. A native reason with no matching
            // SampleLostStatusKind member is kept as an unnamed enum value, and ToString prints it
            // as its number.
            this.LastReason = (SampleLostStatusKind)native.last_reason;
        }

	public override int GetHashCode() 
	{
          System.HashCode hash = new System.HashCode();
          hash.Add(this.TotalCount);
          hash.Add(this.LastReason);
          return hash.ToHashCode();
	}

	public override bool Equals(object other) 
	{
          return Equals(other as SampleLostStatus);
	}

	public bool Equals(SampleLostStatus other) 
	{
          if(other == null) 
	  {
            return false;
          }

          if(ReferenceEquals(this, other)) 
	  {
            return true;
          }

          // LastReason is compared by its underlying value, so an unnamed reason value still
          // compares correctly.
          return this.TotalCount.Equals(other.TotalCount)
            && (this.LastReason == other.LastReason);
        }

	public override string ToString()
	{
	    return $"[TotalCount = {this.TotalCount}, LastReason = {this.LastReason}]";
	}

    }

    /// <summary>
    ///
    /// The sample_rejected status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Subscription.ISubscriber"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class SampleRejectedStatus : IEquatable<SampleRejectedStatus>
    {

        /// <summary>
        ///
        /// The total cumulative number of samples that have been rejected.
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The reason for rejecting the last sample that was rejected.
        ///
        /// </summary>
        public SampleRejectedStatusKind LastReason { get; }

        /// <summary>
        ///
        /// The instance handle of the last sample that was rejected.
        ///
        /// </summary>
        public InstanceHandle LastInstanceHandle { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal SampleRejectedStatus(
    ref RefDefaults.DDS_SampleRejectedStatus native)
        {
            this.TotalCount =  new EventCountInt(native.total_count,
                                                   native.total_count_change);
            // The same unchecked cast applies here: an unknown native reason passes through as its
            // numeric value.
            this.LastReason = (SampleRejectedStatusKind)native.last_reason;
            this.LastInstanceHandle = new InstanceHandle(
                native.last_instance_handle);
        }

	public override int GetHashCode() 
	{
          System.HashCode hash = new System.HashCode();
          hash.Add(this.TotalCount);
          hash.Add(this.LastReason);
          hash.Add(this.LastInstanceHandle);
          return hash.ToHashCode();
	}

	public override bool Equals(object other) 
	{
          return Equals(other as SampleRejectedStatus);
	}

	public bool Equals(SampleRejectedStatus other) 
	{
          if(other == null) 
	  {
            return false;
          }

          if(ReferenceEquals(this, other)) 
	  {
            return true;
          }

          // The handle takes part in equality even though ToString does not print it.
          return this.TotalCount.Equals(other.TotalCount)
            && (this.LastReason == other.LastReason)
            && this.LastInstanceHandle.Equals(other.LastInstanceHandle);
        }

	public override string ToString()
	{
	    // The handle is left out of the text.
	    return $"[TotalCount = {this.TotalCount}, LastReason = {this.LastReason}, ...]";
	}

    }

    /// <summary>
    ///
    /// The service_request_accepted_status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Core.Service.Requester"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class ServiceRequestAcceptedStatus : IEquatable<ServiceRequestAcceptedStatus>
    {

        /// <summary>
        ///
        /// The total cumulative number of service requests that have been
        /// accepted by the Replier.
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The count of currently accepted service requests.
        ///
        /// </summary>
        public EventCountInt CurrentCount { get; }

        /// <summary>
        ///
        /// The server side handle to the last service request that got
        /// accepted.
        ///
        /// </summary>
        public InstanceHandle LastRequestHandle { get; }

        /// <summary>
        ///
        /// The identifier of the service instance accepting a request.
        ///
        /// </summary>
        public int ServiceId { get; }

        // ------------------------------------------------------------------------
        // --- C internal methods: ------------------------------------------------
        // ------------------------------------------------------------------------

        internal ServiceRequestAcceptedStatus(
    ref RefDefaults.DDS_ServiceRequestAcceptedStatus native)
        {
            // Both the total and the current count carry their own change value from the native
            // status.
            this.TotalCount = (native.total_count, native.total_count_change);
            this.CurrentCount =  (native.current_count,
                                    native.current_count_change);
            this.LastRequestHandle = new InstanceHandle(
    ref native.last_request_handle);
            // ServiceId is copied as-is with no range check.
            this.ServiceId = (native.service_id);
        }

        public override int GetHashCode()
        {
            System.HashCode hash = new System.HashCode();
            hash.Add(this.TotalCount);
            hash.Add(this.CurrentCount);
            hash.Add(this.LastRequestHandle);
            hash.Add(this.ServiceId);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as ServiceRequestAcceptedStatus);
        }

        public bool Equals(ServiceRequestAcceptedStatus other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // All four members take part, including ServiceId.
            return this.TotalCount.Equals(other.TotalCount)
                && this.CurrentCount.Equals(other.CurrentCount)
                && this.LastRequestHandle.Equals(other.LastRequestHandle)
                && (this.ServiceId == other.ServiceId);
        }

        public override string ToString()
        {
            // Prints all four members, unlike most statuses in this file, though it still ends
            // with an ellipsis.
            return $"[TotalCount = {this.TotalCount}, CurrentCount = {this.CurrentCount}, " +
                $"LastRequestHandle = {this.LastRequestHandle}, ServiceId = {this.ServiceId} ...]";
        }

    }


    /// <summary>
    ///
    /// The subscription_matched status.
    ///
    /// </summary>
    /// 
    /// <seealso cref="Omg.Dds.Publication.IPublisher"/>
    /// <seealso cref="Omg.Dds.Core.Status.Slimmable"/>

    public sealed class SubscriptionMatchedStatus :
	IEquatable<SubscriptionMatchedStatus>
    {

        /// <summary>
        /// The constructor is placed before the property declarations. All four properties are
        /// get-only and are set only here.
        /// </summary>
        internal SubscriptionMatchedStatus(ref RefDefaults.DDS_SubscriptionMatchedStatus native)
        {
            this.TotalCount =  new EventCountInt(native.total_count,
                                                   native.total_count_change);
            this.CurrentCount =  (native.current_count,
                                    native.current_count_change);
            // The peak is a plain int with no change part, unlike TotalCount and CurrentCount.
            this.CurrentCountPeak = native.current_count_peak;
            this.LastPublicationHandle = new InstanceHandle(
                native.last_publication_handle);
        }

        /// <summary>
        ///
        /// The total cumulative number of times a reader is discovered with a
        /// [RxoProperty](#dds::core::xtypes::TopicTypeRxoProperty.Properties)
        /// matching the writer's
        /// for the first time.
        /// 
        ///
        /// </summary>
        public EventCountInt TotalCount { get; }

        /// <summary>
        ///
        /// The change of in currently matching readers.
        ///
        /// This status change has the following semantics:
        ///
        ///   * `total_count_change` is usually +1 or -1, specifying a new
        ///   matching reader or a no longer matching reader. However, it can
        ///   have a larger value when the offered qos profile to this writer is
        ///   updated (and is now compatible with a larger number of readers).
        ///
        ///   * `current_count_change` compares the `current_count` in the
        ///   DDS_DataWriterQos::SubscriptionMatchedStatus with the value the
        ///   last time the listener was called or the status was read.
        ///
        ///   * `current_count_peak` contains the peak (i.e. DDS::Long max
        ///   value) of all the `current_count` values.
        ///
        /// Roughly speaking, deltas (per published sample) are applied BEFORE a
        /// counter is incremented or decremented. Therefore, a delta of 0
        /// yields a net result of remaining unchanged. Thus, an event count can
        /// be thought of as a dynamic container. When a sample is published,
        /// its associated delta is added to the current contents of the event
        /// count prior to processing the sample. Similarly, after the
        /// processing of a sample is completed, the event count is decremented
        /// by a (possibly 0) delta in a similar fashion.
        ///
        /// For faster computation of the peak, the peak formulae is slightly
        /// different. The peak is computed AFTER the increment or decrement is
        /// applied.
        /// 
        ///
        /// </summary>
        public EventCountInt CurrentCount { get; }

        /// <summary>
        ///
        /// The peak of all DDS::SubscriptionMatchedStatus::current_count.
        ///
        /// </summary>
        public int CurrentCountPeak { get; }

        /// <summary>
        ///
        /// The instance handle that references the last matching reader that
        /// was discovered.
        ///
        /// </summary>
        public InstanceHandle LastPublicationHandle { get; }

	/// <summary>
	/// Hashes the same four members that Equals compares.
	/// </summary>
	public override int GetHashCode() 
	{
          System.HashCode hash = new System.HashCode();
          hash.Add(this.TotalCount);
          hash.Add(this.CurrentCount);
          hash.Add(this.CurrentCountPeak);
          hash.Add(this.LastPublicationHandle);
          return hash.ToHashCode();
        }

	public override bool Equals(object other) 
	{
          return Equals(other as SubscriptionMatchedStatus);
        }

	public bool Equals(SubscriptionMatchedStatus other) 
	{
          if(other == null) 
	  {
            return false;
          }

          if(ReferenceEquals(this, other)) 
	  {
            return true;
          }

          // CurrentCountPeak uses int.Equals, which gives the same result as ==.
          return this.TotalCount.Equals(other.TotalCount)
            && this.CurrentCount.Equals(other.CurrentCount)
            && this.CurrentCountPeak.Equals(other.CurrentCountPeak)
            && this.LastPublicationHandle.Equals(other.LastPublicationHandle);
        }

	public override string ToString()
	{
	    // The peak and the handle are left out of the text.
	    return $"[Total = {this.TotalCount}, Current = {this.CurrentCount}, ...]";
	}

    }

}
