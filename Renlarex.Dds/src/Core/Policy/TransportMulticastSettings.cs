/*
 * Describes one multicast receive setting: the transport names to use, a receive address and a
 * receive port. It converts to and from the native settings struct, with the transport names going
 * through CStringSeq. Static FromNative and ToNative adapters, cached in the two delegate fields,
 * let list-level code such as TransportMulticast convert each element without knowing this type's
 * constructors. Default is built once from the struct that the native library initializes.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    public sealed class TransportMulticastSettings : IEquatable<TransportMulticastSettings>
    {
        /// <summary>
        /// The value of this member indicates the transport(s) to use to receive data.
        /// </summary>
        public ImmutableList<string> Transports { get; }

        public string ReceiveAddress { get; }

        public int ReceivePort { get; }

        internal TransportMulticastSettings(TransportMulticastSettingsBuilder data)
        {
            this.Transports = data.Transports.ToImmutable();
            this.ReceiveAddress = data.ReceiveAddress;
            this.ReceivePort = data.ReceivePort;
        }

        internal TransportMulticastSettings(ref DDS_TransportMulticastSettings_t native)
        {
            this.Transports = CStringSeq.FromNative(ref native.transports).ToImmutableList();
            this.ReceiveAddress = native.receive_address.FromNative();
            this.ReceivePort = native.receive_port;
        }

        /// <summary>
        /// Initializes a native struct, converts it, and finalizes it in the finally block, so
        /// native cleanup happens even when the conversion throws.
        /// </summary>
        private static TransportMulticastSettings CreateDefault()
        {
            native::DDS_TransportMulticastSettings_t native_default;
            native::DDS_TransportMulticastSettings_t.initialize(out native_default);
            try
            {
                return new TransportMulticastSettings(ref native_default);
            }
            finally
            {
                native::DDS_TransportMulticastSettings_t.finalize(ref native_default);
            }
        }

        public TransportMulticastSettings With(Action<TransportMulticastSettingsBuilder> build)
        {
            var builder = new TransportMulticastSettingsBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref DDS_TransportMulticastSettings_t native)
        {
            // The transports list is written through CStringSeq into the existing native sequence.
            // The address string goes through its own ToNative helper.
            CStringSeq.ToNative(Transports, ref native.transports);
            ReceiveAddress.ToNative(ref native.receive_address);
            native.receive_port = ReceivePort;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            // Hashes the number of transports rather than their names, so settings that differ
            // only in transport names share a hash. Equals still compares the names in order.
            hashCode.Add(Transports.Count);
            hashCode.Add(ReceiveAddress);
            hashCode.Add(ReceivePort);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => Equals(other as TransportMulticastSettings);

        /// <inheritdoc />
        public bool Equals(TransportMulticastSettings other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return (Transports.SequenceEqual(other.Transports))
                && (ReceiveAddress == other.ReceiveAddress)
                && (ReceivePort == other.ReceivePort);
        }

        internal static TransportMulticastSettings FromNative(ref DDS_TransportMulticastSettings_t native)
        => new TransportMulticastSettings(ref native);

        /// <summary>
        /// Static wrapper over the instance ToNative, so that it can be stored in ToNativeDelegate.
        /// </summary>
        internal static void ToNative(TransportMulticastSettings managed,
                                      ref DDS_TransportMulticastSettings_t native)
        => managed.ToNative(ref native);

        public static TransportMulticastSettings Default { get; } = CreateDefault();

        /// <summary>
        /// The method group is converted once at type initialization. TransportMulticast passes it
        /// along to convert each element of a native sequence.
        /// </summary>
        internal static readonly FromNativeDelegate<TransportMulticastSettings,
                                                    DDS_TransportMulticastSettings_t>
            FromNativeDelegate
                = FromNative;

        internal static readonly ToNativeDelegate<TransportMulticastSettings,
                                                  DDS_TransportMulticastSettings_t>
            ToNativeDelegate
                = ToNative;
    }
}
