/*
 * Immutable managed form of a native locator: kind, port, address bytes and encapsulation ids. The
 * native constructor copies each field, including the encapsulation sequence, into immutable
 * lists, and ToNative writes them back. Default initializes a fresh native locator on every
 * access, copies it, and then finalizes it. With seeds a LocatorBuilder from this instance,
 * applies the caller's action, and returns a new Locator, leaving the original unchanged. Equality
 * compares all four fields by value, while the hash uses only the encapsulation count.
 */
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Renlarex.Dds.Core
{
    public class Locator : IEquatable<Locator>
    {
        public const int InvalidKind = -1;
        public const int UdPv4Kind = 1;
        public const int UdPv4WanKind = 0x01000001;
        public const int ShmemKind = 0x01000000;
        public const int Shmem510Kind = 2;
        public const int UdPv6Kind = 2;
        public const int UdPv6510Kind = 5;
        public const int ReservedKind = 1000;


        public const uint InvalidPort = 0x00000000;

        public int Kind { get; }
        public uint Port { get; }
        public ImmutableList<byte> Address { get; }

        /// <summary>
        /// Never null; it is empty when no encapsulations are supplied.
        /// </summary>
        internal ImmutableList<ushort> Encapsulations { get; }

        private static Locator CreateDefault()
        {
            DDS_Locator_t.initialize(out var native);
            try
            {
                return new Locator(ref native);
            }
            finally
            {
                // Runs in finally, after the fields have been copied into managed lists, so the
                // native locator is finalized even if the copy throws.
                DDS_Locator_t.finalize(ref native);
            }
        }

        /// <summary>
        /// Builds a new instance on each access.
        /// </summary>
        public static Locator Default => CreateDefault();

        /// <summary>
        /// Sixteen zero bytes.
        /// </summary>
        public static ImmutableList<byte> InvalidAddress { get; } = Enumerable.Repeat<byte>(0, 16).ToImmutableList();

        public static Locator LocatorInvalid { get; } = new Locator(InvalidKind, InvalidPort, InvalidAddress);


        internal Locator(int kind, uint port, ImmutableList<byte> address, ImmutableList<ushort> encapsulations=null)
        {
            Kind = kind;
            Port = port;
            Address = address;
            // A null argument becomes an empty list, so Equals and GetHashCode can use
            // SequenceEqual and Count directly.
            Encapsulations = encapsulations ?? ImmutableList<ushort>.Empty;
        }

        internal Locator(LocatorBuilder data)
        {

            Kind = data.Kind;
            Port = data.Port;
            Address = data.Address;
            // Takes a snapshot of the builder's list, so later changes to the builder do not
            // affect this locator.
            Encapsulations = data.Encapsulations.ToImmutable();
        }

        internal Locator(ref DDS_Locator_t native)
        {
            Kind = native.kind;
            Port = native.port;
            Address = native.address.ToArray().ToImmutableList();
            Encapsulations = NativeSeqWrapper<DDS_EncapsulationIdSeq, ushort>.FromNative(ref native.encapsulations).ToImmutableList();
        }
        public Locator With(Action<LocatorBuilder> build)
        {
            var data = new LocatorBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(ref DDS_Locator_t native)
        {
            native.kind = Kind;
            native.port = Port;
            // The address is copied into the fixed-size native array.
            native.address = new KeyHashArray(Address);
            NativeSeqWrapper<DDS_EncapsulationIdSeq, ushort>.ToNative(Encapsulations, ref native.encapsulations);
        }

        internal static readonly FromNativeDelegate<Locator, DDS_Locator_t> FromNativeDelegate = FromNative;
        internal static readonly ToNativeDelegate<Locator, DDS_Locator_t> ToNativeDelegate = ToNative;

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Kind);
            hash.Add(Port);
            if (Address != null)
            {
                foreach (var value in Address)
                {
                    hash.Add(value);
                }
            }
            // Only the count is hashed. Equal locators have equal counts, so the hash stays
            // consistent with Equals.
            hash.Add(Encapsulations.Count);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as Locator);
        }

        public bool Equals(Locator other)
        {
            if (other == null)
            {
                return false;
            }
            // Locator defines no == operator, so this is a reference check and short-circuits
            // comparison with itself.
            if (this == other)
            {
                return true;
            }


            // Address and encapsulations are compared element by element, in order.
            return Kind == other.Kind && Port == other.Port && Address.SequenceEqual(other.Address) && Encapsulations.SequenceEqual(other.Encapsulations);
        }

        internal static Locator FromNative(ref DDS_Locator_t native) => new Locator(ref native);
        /// <summary>
        /// Static adapter so the instance ToNative fits the ToNativeDelegate shape.
        /// </summary>
        internal static void ToNative(Locator managed, ref DDS_Locator_t native) => managed.ToNative(ref native);
    }
}
