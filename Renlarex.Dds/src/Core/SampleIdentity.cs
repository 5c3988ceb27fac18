using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Identifies a write operation on an <see cref="DataWriter{TData}"/> entity.
    /// </summary>
    public readonly struct SampleIdentity : IEquatable<SampleIdentity>, IComparable<SampleIdentity>
    {
        private readonly DDS_SampleIdentity_t native;

        /// <summary>
        /// The GUID is copied from the Guid's native field. The long sequence number is converted
        /// into the native sequence-number form.
        /// </summary>
        public SampleIdentity(in Guid writerGuid, long sequenceNumber)
        {
            native.writer_guid = writerGuid.native;
            GlobalHelpers.ToNative(out native.sequence_number, sequenceNumber);
        }

        internal SampleIdentity(ref DDS_GUID_t nativeGuid, ref DDS_SequenceNumber_t nativeSequenceNumber)
        {
            native.writer_guid = nativeGuid;
            native.sequence_number = nativeSequenceNumber;
        }

        internal SampleIdentity(ref DDS_SampleIdentity_t nativeValue)
        {
            native = nativeValue;
        }

        /// <summary>
        /// Gets the globally unique identifier of the <see cref="DataWriter{TData}"/>
        /// that produced the sample with this <see cref="SampleIdentity"/>.
        /// </summary>
        /// <value>
        /// The unique identifier of the <see cref="DataWriter{TData}"/>.
        /// </value>
        public Guid WriterGuid => new Guid(in native.writer_guid);
        /// <summary>
        /// Gets the 64-bit sequence number of the <see cref="DataWriter{TData}"/> operation
        /// that produced the sample with this <see cref="SampleIdentity"/>.
        /// </summary>
        /// <value>
        /// The sequence number of the <see cref="DataWriter{TData}"/> operation.
        /// </value>
        public long SequenceNumber => GlobalHelpers.FromNative(native.sequence_number);

        public static SampleIdentity Unknown { get; }
        
        public static SampleIdentity Auto { get; }

        /// <summary>
        /// Unknown and Auto both use sequence number -1 and differ only in the writer GUID.
        /// </summary>
        static SampleIdentity()
        {
            Unknown = new SampleIdentity(Guid.Unknown, -1);
            Auto = new SampleIdentity(Guid.Auto, -1);
        }

        /// <summary>
        /// Orders by writer GUID first, then by sequence number. For example, with the same writer,
        /// sequence 3 sorts before 5.
        /// </summary>
        public int CompareTo(SampleIdentity other)
        {
            if (!WriterGuid.Equals(other.WriterGuid))
            {
                return WriterGuid.CompareTo(other.WriterGuid);
            }
            return SequenceNumber.CompareTo(other.SequenceNumber);
        }

        /// <summary>
        /// The GUIDs are compared natively and the sequence numbers after conversion to long.
        /// </summary>
        public bool Equals(SampleIdentity other)
        {
            return native.writer_guid.Equals(other.native.writer_guid)
                && SequenceNumber == other.SequenceNumber;
        }

        public override bool Equals(object obj)
        {
            return (obj is SampleIdentity other) ? Equals(other) : false;
        }

        public override int GetHashCode()
        {
            // Hashes the same two parts that Equals compares, so equal identities hash alike.
            return HashCode.Combine(native.writer_guid, SequenceNumber);
        }

        public override string ToString()
        {
            // Prints the native GUID text and the sequence number, for example "(guid text, 7)".
            return $"({native.writer_guid}, {SequenceNumber})";
        }

        internal void ToNative(out DDS_SampleIdentity_t target)
        {
            target = native;
        }

    }
}
