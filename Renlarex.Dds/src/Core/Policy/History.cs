/*
 * Wraps a history kind and depth as an immutable value that can be built from arguments, from a
 * builder or from a native struct, and copied back into a native struct. With starts a builder
 * from the current values and returns the new instance that the builder builds.
 */
using System;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.Topics;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class History : IEquatable<History>
    {
        public History(
            HistoryKind kind,
            int depth = 1)
        {
            Kind = kind;
            Depth = depth;
        }

        internal History(HistoryBuilder data)
        {
            Kind = data.Kind;
            Depth = data.Depth;
        }

        internal History(
            ref DDS_HistoryQosPolicy native)
        {
            // Cast by underlying numeric value, so each HistoryKind member must share its number
            // with the matching native kind. ToNative relies on the same mapping in the other
            // direction.
            Kind = (HistoryKind)native.kind;
            Depth = native.depth;
        }

        public HistoryKind Kind { get; }
        public int Depth { get; }

        public History With(Action<HistoryBuilder> build)
        {
            var builder = new HistoryBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref DDS_HistoryQosPolicy native)
        {
            native.kind = (DDS_HistoryQosPolicyKind)Kind;
            native.depth = Depth;
        }

        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(Kind);
            hc.Add(Depth);
            return hc.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as History);
        }

        public bool Equals(History other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Kind == other.Kind && Depth == other.Depth;
        }

        /// <summary>
        /// Evaluated on every access, returning whatever TopicQos.Default currently holds for
        /// history.
        /// </summary>
        public static History Default =>
            TopicQos.Default.History;
    }
}
