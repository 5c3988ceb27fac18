/*
 * Pairs a role name with a quorum count and converts the pair to and from the native
 * DDS_EndpointGroup_t struct. Default is built once, at type initialization, by initializing a
 * native struct, reading it and finalizing it. The static FromNative and ToNative methods, and the
 * delegate fields that wrap them, let generic conversion code handle this type. Equality and
 * hashing use both values.
 */
using System;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class EndpointGroup : IEquatable<EndpointGroup>
    {
        public string RoleName { get; }

        public int QuorumCount { get; }

        public static EndpointGroup Default { get; } = CreateDefault();

        private static EndpointGroup CreateDefault()
        {
            NativeInterface.Generated.DDS_EndpointGroup_t n;
            NativeInterface.Generated.DDS_EndpointGroup_t.initialize(out n);
            // The finally block finalizes the native struct even when building the managed object
            // throws.
            try {
                return new EndpointGroup(ref n);
            } finally {
                NativeInterface.Generated.DDS_EndpointGroup_t.finalize(ref n);
            }
        }

        internal EndpointGroup(EndpointGroupBuilder data)
        {
            RoleName = data.RoleName;
            QuorumCount = data.QuorumCount;
        }

        internal EndpointGroup(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroup_t native)
        {
            RoleName = StringHelper.FromNative(native.role_name);
            QuorumCount = native.quorum_count;
        }

        public EndpointGroup With(Action<EndpointGroupBuilder> build)
        {
            EndpointGroupBuilder builder = new EndpointGroupBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroup_t native)
        {
            // The native struct is reset with initialize before it is filled, so anything it held
            // before is replaced. The role name is then written by StringHelper.
            NativeInterface.Generated.DDS_EndpointGroup_t.initialize(out native);
            StringHelper.ToNative(RoleName, ref native.role_name);
            native.quorum_count = QuorumCount;
        }

        public override int GetHashCode()
        {
            // Silence warning when using Roslyn compiler
            #pragma warning disable RS1024
            HashCode result = new HashCode();
            #pragma warning restore RS1024
            result.Add(RoleName);
            result.Add(QuorumCount);
            return result.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as EndpointGroup);
        }

        public bool Equals(EndpointGroup other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // For strings, == compares text, so groups whose role names have equal text are equal
            // even when the strings are different objects. Two null role names also compare equal.
            return RoleName == other.RoleName
                && QuorumCount == other.QuorumCount;
        }

        /// <summary>
        /// These delegates are created once over the static converters below, so callers can pass
        /// the same instance each time in the delegate shape they expect.
        /// </summary>
        internal static readonly FromNativeDelegate<EndpointGroup,
            NativeInterface.Generated.DDS_EndpointGroup_t>
            FromNativeDelegate = FromNative;

        internal static readonly ToNativeDelegate<EndpointGroup,
            NativeInterface.Generated.DDS_EndpointGroup_t>
            ToNativeDelegate = ToNative;

        internal static EndpointGroup FromNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroup_t native)
        {
            return new EndpointGroup(ref native);
        }

        /// <summary>
        /// This forwards to the instance ToNative. A null managed value throws
        /// NullReferenceException.
        /// </summary>
        internal static void ToNative(EndpointGroup managed,
            ref Renlarex.Dds.NativeInterface.Generated.DDS_EndpointGroup_t native)
        {
            managed.ToNative(ref native);
        }
    }
}
