/*
 * Holds an immutable destination-order QoS policy (kind, scope and source-timestamp tolerance) and
 * converts it to and from the native DDS_DestinationOrderQosPolicy struct. Changes go through
 * With, which seeds a DestinationOrderBuilder from the current values, lets the caller edit it and
 * builds a new instance, so an existing instance keeps its values. Equality and hashing use the
 * same three values.
 */
using System;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.Topics;

namespace Renlarex.Dds.Core.Policy
{

    public sealed class DestinationOrder : IEquatable<DestinationOrder>
    {

        public DestinationOrderKind Kind { get; }

        public DestinationOrderScopeKind Scope { get; }

        public Omg.Dds.Core.Duration SourceTimestampTolerance { get; }

        public static DestinationOrder Default
        {
            // This is read again from the topic default QoS on each access rather than cached
            // here.
            get { return TopicQos.Default.DestinationOrder; }
        }

        internal DestinationOrder(
            DestinationOrderBuilder data)
        {
            Kind = data.Kind;
            Scope = data.Scope;
            SourceTimestampTolerance = data.SourceTimestampTolerance;
        }

        internal DestinationOrder(
            ref DDS_DestinationOrderQosPolicy native)
        {
            // Direct casts keep the numeric value, so each DestinationOrderKind and
            // DestinationOrderScopeKind member must share its number with the matching native enum
            // member; ToNative relies on the same mapping in reverse.
            Kind = (DestinationOrderKind)native.kind;
            Scope = (DestinationOrderScopeKind)native.scope;
            SourceTimestampTolerance = GlobalHelpers.FromNative(native.source_timestamp_tolerance);
        }

        public DestinationOrder With(
            Action<DestinationOrderBuilder> build)
        {
            DestinationOrderBuilder builder = new DestinationOrderBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref DDS_DestinationOrderQosPolicy native)
        {
            native.kind = (DDS_DestinationOrderQosPolicyKind)Kind;
            native.scope = (DDS_DestinationOrderQosPolicyScopeKind)Scope;
            GlobalHelpers.ToNative(SourceTimestampTolerance, ref native.source_timestamp_tolerance);
        }

        public override int GetHashCode() => HashCode.Combine(
            Kind,
            Scope,
            SourceTimestampTolerance);

        public override bool Equals(object other) => Equals(other as DestinationOrder);

        public bool Equals(DestinationOrder other)
        {
            // A null argument, or a non-DestinationOrder passed through the object overload's as
            // cast, yields false.
            if(other == null)
            {
                return false;
            }
            else if(ReferenceEquals(this, other))
            {
                return true;
            }
            else
            {
                return Kind == other.Kind
                    && Scope == other.Scope
                    && SourceTimestampTolerance.Equals(other.SourceTimestampTolerance);
            }
        }

    } // class DestinationOrder

} // namespace Renlarex.Dds.Core // .Policy
