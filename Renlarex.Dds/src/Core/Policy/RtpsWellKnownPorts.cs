using System;
using static Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers;

#pragma warning disable CA1720 // Identifier contains type name

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// <para>
    /// RTPS well-known port settings.
    /// </para>
    /// <para>
    /// These settings determine the port numbers used by the RTPS transport. Predefined
    /// settings are available in <see cref="Interoperable"/> and <see cref="RenlarexBackwardsCompatible"/>.
    /// </para>
    /// </summary>
    /// <example>
    /// <para>To modify an <code>RtpsWellKnownPorts</code> object, you should use
    /// the construct <c>With()</c>.
    /// </para>
    /// <c>DdsWellKnownPorts = DdsWellKnownPorts.With(builder => builder.PortBase = 123);</c>
    /// </example>
    public sealed class RtpsWellKnownPorts : IEquatable<RtpsWellKnownPorts>
    {
        /// <summary>
        /// Represents the global default for an <see cref="RtpsWellKnownPorts"/> object,
        /// which is <see cref="Interoperable"/>.
        /// </summary>
        public static RtpsWellKnownPorts Default => Interoperable;

        /// <summary>
        /// Represents the backwards compatible port assignments for an <see cref="RtpsWellKnownPorts"/> object.
        /// </summary>
        public static RtpsWellKnownPorts RenlarexBackwardsCompatible { get; } =
            new RtpsWellKnownPorts(7400, 10, 1000, 2, 0, 1, 3);

        /// <summary>
        /// <para>Returns the interoperable port assignments for an <see cref="RtpsWellKnownPorts"/> object.</para>
        /// </summary>
        public static RtpsWellKnownPorts Interoperable { get; } =
            new RtpsWellKnownPorts(7400, 250, 2, 0, 10, 1, 11);

        /// <summary>
        /// Represents the base port number from which the port numbers are calculated.
        /// </summary>
        public int PortBase { get; }

        /// <summary>
        /// Represents the port increment or offset applied to each domain when
        /// calculating the port numbers.
        /// </summary>
        public int DomainIdGain { get; }

        /// <summary>
        /// Represents the port increment or offset applied to each
        /// <c>DomainParticipant</c>.
        /// </summary>
        public int ParticipantIdGain { get; }

        /// <summary>
        /// Represents the <c>PortBase</c>(for multicast on builtin Topics) offset applied
        /// when calculating a <c>DomainParticipant</c>'s discovery multicast
        /// port number.
        /// </summary>
        public int BuiltinMulticastPortOffset { get; }

        /// <summary>
        /// Represents the <c>PortBase</c>(for unicast on builtin Topics) offset applied
        /// when calculating a <c>DomainParticipant</c>'s discovery unicast
        /// port number.
        /// </summary>
        public int BuiltinUnicastPortOffset { get; }

        /// <summary>
        /// Represents the <c>PortBase</c> (for multicast on user Topics) offset applied
        /// when calculating a <c>DomainParticipant</c>'s user multicast
        /// port number.
        /// </summary>
        public int UserMulticastPortOffset { get; }

        /// <summary>
        /// Represents the <c>PortBase</c> (for unicast on user Topics) offset applied
        /// when calculating a <c>DomainParticipant</c>'s user unicast
        /// port number.
        /// </summary>
        public int UserUnicastPortOffset { get; }

        /// <summary>
        /// Positional constructor used by the presets, with arguments in property order. For
        /// example, Interoperable is (7400, 250, 2, 0, 10, 1, 11): port base 7400, domain gain 250,
        /// participant gain 2, builtin multicast offset 0, builtin unicast offset 10, user
        /// multicast offset 1 and user unicast offset 11. All arguments are int, so swapping two
        /// still compiles.
        /// </summary>
        internal RtpsWellKnownPorts(
            int portBase,
            int domainIdGain,
            int participantIdGain,
            int builtinMulticastPortOffset,
            int builtinUnicastPortOffset,
            int userMulticastPortOffset,
            int userUnicastPortOffset)
        {
            // Values are stored as given. Nothing here checks that they produce usable port
            // numbers.
            this.PortBase = portBase;
            this.DomainIdGain = domainIdGain;
            this.ParticipantIdGain = participantIdGain;
            this.BuiltinMulticastPortOffset = builtinMulticastPortOffset;
            this.BuiltinUnicastPortOffset = builtinUnicastPortOffset;
            this.UserMulticastPortOffset = userMulticastPortOffset;
            this.UserUnicastPortOffset = userUnicastPortOffset;
        }

        /// <summary>
        /// Copies the builder's working values; the new instance never changes afterwards.
        /// </summary>
        internal RtpsWellKnownPorts(
            RtpsWellKnownPortsBuilder data)
        {
            this.PortBase = data.PortBase;
            this.DomainIdGain = data.DomainIdGain;
            this.ParticipantIdGain = data.ParticipantIdGain;
            this.BuiltinMulticastPortOffset = data.BuiltinMulticastPortOffset;
            this.BuiltinUnicastPortOffset = data.BuiltinUnicastPortOffset;
            this.UserMulticastPortOffset = data.UserMulticastPortOffset;
            this.UserUnicastPortOffset = data.UserUnicastPortOffset;
        }

        /// <summary>
        /// Every field is a plain integer, so values are copied across with no conversion.
        /// </summary>
        internal RtpsWellKnownPorts(ref NativeInterface.Generated.DDS_RtpsWellKnownPorts_t native)
        {
            PortBase = native.port_base;
            DomainIdGain = native.domain_id_gain;
            ParticipantIdGain = native.participant_id_gain;
            BuiltinMulticastPortOffset = native.builtin_multicast_port_offset;
            BuiltinUnicastPortOffset = native.builtin_unicast_port_offset;
            UserMulticastPortOffset = native.user_multicast_port_offset;
            UserUnicastPortOffset = native.user_unicast_port_offset;
        }

        /// <summary>
        /// <para>Create a new instance from the existing instance that is a mutated representation based on the builder.
        /// </para>
        /// <para>Copy the existing instance and modify the port settings using
        /// <see cref="RtpsWellKnownPortsBuilder"/> to change the value of the individual parameters. </para>
        /// <example>
        /// <c>DdsWellKnownPorts = DdsWellKnownPorts.With(builder => builder.PortBase = 123);</c>
        /// </example>
        /// </summary>
        /// <param name="build">The lambda to use to construct the new instance.</param>
        /// <returns>The new instance filled using the current values of this instance and
        /// the builder.</returns>
        public RtpsWellKnownPorts With(Action<RtpsWellKnownPortsBuilder> build)
        {
            // Seeds the builder from this instance and leaves this instance untouched. That
            // matters because Default returns the shared Interoperable object by reference.
            var builder = new RtpsWellKnownPortsBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Writes all seven fields into a struct owned by the caller.
        /// </summary>
        internal void ToNative(ref NativeInterface.Generated.DDS_RtpsWellKnownPorts_t native)
        {
            native.port_base = PortBase;
            native.domain_id_gain = DomainIdGain;
            native.participant_id_gain = ParticipantIdGain;
            native.builtin_multicast_port_offset = BuiltinMulticastPortOffset;
            native.builtin_unicast_port_offset = BuiltinUnicastPortOffset;
            native.user_multicast_port_offset = UserMulticastPortOffset;
            native.user_unicast_port_offset = UserUnicastPortOffset;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // HashCode is seeded per process, so the result must not be persisted.
            var hash = new HashCode();

            // Hashes the same seven fields Equals compares, so equal instances hash alike.
            hash.Add(PortBase);
            hash.Add(DomainIdGain);
            hash.Add(ParticipantIdGain);
            hash.Add(BuiltinMulticastPortOffset);
            hash.Add(BuiltinUnicastPortOffset);
            hash.Add(UserMulticastPortOffset);
            hash.Add(UserUnicastPortOffset);

            return hash.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other)
        {
            // A null argument or a different type becomes null through the as-cast and compares
            // unequal.
            return this.Equals(other as RtpsWellKnownPorts);
        }

        /// <inheritdoc />
        public bool Equals(RtpsWellKnownPorts other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // This is value equality: any instance holding the same seven values equals
            // Interoperable, even when it is a different object.
            return this.PortBase == other.PortBase &&
                this.DomainIdGain == other.DomainIdGain &&
                this.ParticipantIdGain == other.ParticipantIdGain &&
                this.BuiltinMulticastPortOffset == other.BuiltinMulticastPortOffset &&
                this.BuiltinUnicastPortOffset == other.BuiltinUnicastPortOffset &&
                this.UserMulticastPortOffset == other.UserMulticastPortOffset &&
                this.UserUnicastPortOffset == other.UserUnicastPortOffset;
        }
    }
}
