/*
 * Wraps the native builtin transport policy as a single TransportBuiltinMask, cast from and to the
 * native integer field. With derives a modified copy through TransportBuiltinBuilder.
 */
using System;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    public sealed class TransportBuiltin : IEquatable<TransportBuiltin>
    {
        public TransportBuiltinMask Mask { get; }

        /// <summary>
        /// Fetched from DomainParticipantQos.Default on every read instead of being cached here.
        /// </summary>
        public static TransportBuiltin Default => DomainParticipantQos.Default.TransportBuiltin;

        internal TransportBuiltin(TransportBuiltinBuilder data)
        {
            this.Mask = data.Mask;
        }

        internal TransportBuiltin(ref native::DDS_TransportBuiltinQosPolicy native)
        {
            this.Mask = (TransportBuiltinMask) native.mask;
        }

        public TransportBuiltin(TransportBuiltinMask mask)
        {
            this.Mask = mask;
        }

        public TransportBuiltin With(Action<TransportBuiltinBuilder> build)
        {
            var builder = new TransportBuiltinBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref native::DDS_TransportBuiltinQosPolicy native)
        {
            // The enum is cast straight back to int, so its underlying value reaches the native
            // field unchanged.
            native.mask = (int) Mask;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the mask alone, which is also the only field Equals compares.
            return Mask.GetHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => Equals(other as TransportBuiltin);

        /// <inheritdoc />
        public bool Equals(TransportBuiltin other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Mask == other.Mask;
        }
    }
}
