using System;

using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Transport information.
    /// </summary>
    /// <remarks>
    /// <para>This object describes the basic properties of a transport plugin, which
    /// includes the classification of  the plugin and the maximum size of messages
    /// that this plugin can send.</para>
    /// 
    /// <para>The maximum message size is important for applications with transports
    /// that send messages
    /// without dynamically allocating memory, as in the case of UDP.  For some
    /// transports, the value for this property
    /// depends on the <em>IP Maximum Message Size</em> property that can be
    /// assigned when a participant is created.
    /// Shared memory is an example of a transport that uses
    /// this property.   The local participant and remote participant must have the
    /// same maximum message size for this transport.</para>
    /// 
    /// <para>See the Extensible Transports chapter in the Connext DDS Core
    /// Libraries
    /// Getting Started Guide for more information.   See the chapter on configuring
    /// transports in the Connext DDS Core Libraries Platform Integration and
    /// Usage Guide
    /// for more information about applicable transport property settings.</para>
    /// </remarks>
    public sealed class TransportInfo : IEquatable<TransportInfo> {

        /// <summary>
        ///  The classification of the transport plug-in
        /// </summary>
        public TransportClassId ClassId { get; }

        /// <summary>
        /// The maximum size of a message that can be sent using this transport.
        /// </summary>
        public int MessageSizeMax { get; }

        /// <summary>
        /// Default transport information.
        /// </summary>
        public static TransportInfo Default { get; } = CreateDefault();

        /// <summary>
        /// Creates a default instance of this class.
        /// </summary>
        /// <returns>A default instance.</returns>
        private static TransportInfo CreateDefault() {
            // Start from the native library's defaults rather than hard-coded values. The finally
            // block finalizes the native struct even if the constructor throws. The constructor
            // copies both values out, so the result keeps nothing from the struct once it is
            // finalized.
            DDS_TransportInfo_t native;
            DDS_TransportInfo_t.initialize(out native);
            try {
                return new TransportInfo(ref native);
            } finally {
                DDS_TransportInfo_t.finalize(ref native);
            }
        }

        internal TransportInfo(TransportInfoBuilder data) {
            this.ClassId = data.ClassId;
            this.MessageSizeMax = data.MessageSizeMax;
        }

        internal TransportInfo(ref DDS_TransportInfo_t native) {
            // An enum cast does no range check, so a class id with no named TransportClassId
            // member is kept as its raw number rather than rejected.
            this.ClassId = (TransportClassId)native.class_id;
            this.MessageSizeMax = native.message_size_max;
        }

        /// <summary>
        /// Creates a copy of this object based on an action that modifies its
        /// member variables.
        /// </summary>
        /// <param name="build">
        /// An action that can modify a builder that is initialized to contain the
        /// same data as this object.
        /// </param>
        /// <returns>A modified copy of this object.</returns>
        public TransportInfo With(Action<TransportInfoBuilder> build) {
            // The properties here are get-only, so the action can change only the builder; this
            // instance stays as it was.
            TransportInfoBuilder data = new TransportInfoBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(ref DDS_TransportInfo_t native) {
            // Casting back to the raw int means a value read in through the constructor goes out
            // unchanged, named member or not.
            native.class_id = (int)this.ClassId;
            native.message_size_max = this.MessageSizeMax;
        }

        /// <summary>
        /// <para>Calculates the hash code of this object.</para>
        /// 
        /// <para>Equal objects will have the same hash code, which is calculated
        /// from all the member variables of the object.</para>
        /// </summary>
        /// <returns>The hash code of this object.</returns>
        public override int GetHashCode() {
            // Hash the same two fields that Equals compares; a field added to one must be added to
            // the other. HashCode is seeded per process, so the result must not be stored or
            // compared across runs.
            HashCode code = new HashCode();
            code.Add(this.ClassId);
            code.Add(this.MessageSizeMax);
            return code.ToHashCode();
        }

        /// <summary>
        /// Test if this object is equal to another object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if they are equal, false if they are not.</returns>
        public override bool Equals(object other) {
            // as yields null for any other type, so a non-TransportInfo argument compares unequal.
            return this.Equals(other as TransportInfo);
        }

        /// <summary>
        /// Test if this object is equal to another <c>TransportInfo</c> object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if they are equal, false if they are not.</returns>
        public bool Equals(TransportInfo other) {
            if (other is null) {
                return false;
            } else if (ReferenceEquals(this, other)) {
                return true;
            } else {
                return (this.ClassId == other.ClassId) &&
                    (this.MessageSizeMax == other.MessageSizeMax);
            }
        }

        internal static TransportInfo FromNative(ref DDS_TransportInfo_t native) {
            return new TransportInfo(ref native);
        }

        /// <summary>
        /// Static initializers run in textual order, so this field and ToNativeDelegate are still
        /// null while Default is being built; CreateDefault must keep calling the constructor
        /// directly. Holding one delegate here avoids creating a new one on each use.
        /// </summary>
        internal static readonly NativeInterface.Helpers.FromNativeDelegate<
            TransportInfo, DDS_TransportInfo_t> FromNativeDelegate = FromNative;

        /// <summary>
        /// managed must not be null, or the call on it throws.
        /// </summary>
        internal static void ToNative(TransportInfo managed, ref DDS_TransportInfo_t native) {
            managed.ToNative(ref native);
        }

        internal static readonly NativeInterface.Helpers.ToNativeDelegate<
            TransportInfo, DDS_TransportInfo_t> ToNativeDelegate = ToNative;

    }

}
