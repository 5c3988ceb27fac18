/*
 * Holds an immutable set of four availability values (a flag, two waiting-time durations and a
 * list of endpoint groups) and converts it to and from the native DDS_AvailabilityQosPolicy
 * struct. An instance comes from a builder, from a native struct, or from With, which runs a
 * caller's edits on a builder made from this instance and returns a new object. ToNative writes
 * back the same four fields that the native constructor reads. Equality and hashing cover all four
 * values, and the list is compared element by element.
 */
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Helpers;

   namespace Renlarex.Dds.Core.Policy
{

    /****************************************************************
     * Availability Policy
     ****************************************************************/

    [global::Omg.Dds.Core.Policy.ChangeableAttribute(global::Omg.Dds.Core.Policy.ChangeableWhen.AnyTime)]
    public sealed class Availability : System.IEquatable<global::Renlarex.Dds.Core.Policy.Availability>
    {
        public bool EnableRequiredSubscriptions
        {
            get;
        }
        public Omg.Dds.Core.Duration MaxDataAvailabilityWaitingTime
        {
            get;
        }
        public Omg.Dds.Core.Duration MaxEndpointAvailabilityWaitingTime
        {
            get;
        }
        /// <summary>
        /// Stored as an ImmutableList, so holders of this object cannot add or remove groups after
        /// construction. Both constructors turn their source into this form.
        /// </summary>
        public System.Collections.Immutable.ImmutableList<global::Renlarex.Dds.Core.Policy.EndpointGroup> RequiredMatchedEndpointGroups
        {
            get;
        }

        internal Availability(global::Renlarex.Dds.Core.Policy.AvailabilityBuilder data)
        {
            this.EnableRequiredSubscriptions = data.EnableRequiredSubscriptions;
            this.MaxDataAvailabilityWaitingTime = data.MaxDataAvailabilityWaitingTime;
            this.MaxEndpointAvailabilityWaitingTime = data.MaxEndpointAvailabilityWaitingTime;
            this.RequiredMatchedEndpointGroups = data.RequiredMatchedEndpointGroups.ToImmutable();
        }

        /// <summary>
        /// The native struct is passed by ref, so it is not copied on the call. The three scalar
        /// fields go through FromNative helpers. The list field is walked with
        /// EndpointGroup.FromNativeDelegate, which turns each native element into a managed
        /// EndpointGroup before the result becomes an ImmutableList.
        /// </summary>
        internal Availability(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_AvailabilityQosPolicy native)
        {
            this.EnableRequiredSubscriptions = native.enable_required_subscriptions.FromNative();
            this.MaxDataAvailabilityWaitingTime = native.max_data_availability_waiting_time.FromNative();
            this.MaxEndpointAvailabilityWaitingTime = native.max_endpoint_availability_waiting_time.FromNative();
            this.RequiredMatchedEndpointGroups = native.required_matched_endpoint_groups.FromNative<global::Renlarex.Dds.Core.Policy.EndpointGroup, global::Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroup_t, global::Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroupSeq>(global::Renlarex.Dds.Core.Policy.EndpointGroup.FromNativeDelegate).ToImmutableList();
        }

        public static global::Renlarex.Dds.Core.Policy.Availability Default
        {
            get
            {
                // Nothing is cached here; every access returns whatever DataReaderQos.Default
                // holds as its Availability at that moment.
                return Renlarex.Dds.Subscription.DataReaderQos.Default.Availability;
            }
        }

        /// <summary>
        /// The builder is created from this instance, the action edits it, and Build produces the
        /// result. This object keeps its values because every property is get-only.
        /// </summary>
        public global::Renlarex.Dds.Core.Policy.Availability With(System.Action<Renlarex.Dds.Core.Policy.AvailabilityBuilder> build)
        {
            Renlarex.Dds.Core.Policy.AvailabilityBuilder builder = new Renlarex.Dds.Core.Policy.AvailabilityBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_AvailabilityQosPolicy native)
        {
            native.enable_required_subscriptions = global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.EnableRequiredSubscriptions);
            global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.MaxDataAvailabilityWaitingTime, ref native.max_data_availability_waiting_time);
            global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.MaxEndpointAvailabilityWaitingTime, ref native.max_endpoint_availability_waiting_time);
            // The sequence goes out through an out parameter, so the helper must assign
            // native.required_matched_endpoint_groups itself. EndpointGroup.ToNativeDelegate
            // converts each element.
            Renlarex.Dds.NativeInterface.Helpers.NativeSeqExtensions.ToNative<global::Renlarex.Dds.Core.Policy.EndpointGroup, global::Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroup_t, global::Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroupSeq>(this.RequiredMatchedEndpointGroups, out native.required_matched_endpoint_groups, Renlarex.Dds.Core.Policy.EndpointGroup.ToNativeDelegate);
        }

        public override int GetHashCode()
        {
            System.HashCode hash = new System.HashCode();
            hash.Add(this.EnableRequiredSubscriptions);
            hash.Add(this.MaxDataAvailabilityWaitingTime);
            hash.Add(this.MaxEndpointAvailabilityWaitingTime);
            // Only the list's count is hashed, not its elements. This agrees with Equals, because
            // sequence-equal lists always have the same count. Lists that differ only in content
            // simply share a hash.
            hash.Add(this.RequiredMatchedEndpointGroups.Count);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as Renlarex.Dds.Core.Policy.Availability);
        }

        public bool Equals(Renlarex.Dds.Core.Policy.Availability other)
        {
            // The null test comes first. Equals(object) with an argument of another type reaches
            // here as null through the as cast, so it yields false.
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            if (this.EnableRequiredSubscriptions != other.EnableRequiredSubscriptions)
            {
                return false;
            }
            if (!this.MaxDataAvailabilityWaitingTime.Equals(other.MaxDataAvailabilityWaitingTime))
            {
                return false;
            }
            if (!this.MaxEndpointAvailabilityWaitingTime.Equals(other.MaxEndpointAvailabilityWaitingTime))
            {
                return false;
            }
            // SequenceEqual compares in order with the default comparer. Lists holding the same
            // groups in a different order, such as [A, B] and [B, A], are therefore unequal.
            return this.RequiredMatchedEndpointGroups.SequenceEqual(other.RequiredMatchedEndpointGroups);
        }


    }

} // namespace Renlarex.Dds.Core.Policy
