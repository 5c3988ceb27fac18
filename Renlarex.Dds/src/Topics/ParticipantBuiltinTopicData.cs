using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// This policy holds the discovery information for a discovered domain participant instance
    /// </summary>
    public sealed class ParticipantBuiltinTopicData : IEquatable<ParticipantBuiltinTopicData>
    {
        /// <summary>
        /// A managed default instance.
        /// </summary>
        public static ParticipantBuiltinTopicData Default { get; } = CreateDefault();

        /// <summary>
        /// The DDS key from DDS_SampleInfo_t returned in the SampleInfo with this topic
        /// </summary>
        public BuiltinTopicKey Key { get; }

        /// <summary>
        /// <see cref="UserData"/>
        /// </summary>
        public UserData UserData { get; }

        /// <summary>
        /// <see cref="Property"/>
        /// </summary>
        public Property Property { get; }

        /// <summary>
        /// <see cref="RtpsProtocolVersion"/>
        /// </summary>
        public Version RtpsProtocolVersion { get; }

        /// <summary>
        /// <see cref="RtpsVendorId"/>
        /// </summary>
        public VendorId RtpsVendorId { get; }

        /// <summary>
        /// <see cref="DdsBuiltinEndpoints"/>
        /// </summary>
        public uint DdsBuiltinEndpoints { get; }

        /// <summary>
        /// <see cref="DefaultUnicastLocators"/>
        /// </summary>
        public ImmutableList<Locator> DefaultUnicastLocators { get; }

        /// <summary>
        /// <see cref="ProductVersion"/>
        /// </summary>
        public Version ProductVersion { get; }

        /// <summary>
        /// <see cref="ParticipantName"/>
        /// </summary>
        public EntityName ParticipantName { get; }

        /// <summary>
        /// <see cref="Partition"/>
        /// </summary>
        public Partition Partition { get; }

        /// <summary>
        /// <see cref="DomainId"/>
        /// </summary>
        public int DomainId { get; }

        /// <summary>
        /// <see cref="TransportInfos"/>
        /// </summary>
        public ImmutableList<TransportInfo> TransportInfos { get; }

        /// <summary>
        /// <see cref="ReachabilityLeaseDuration"/>
        /// </summary>
        public Omg.Dds.Core.Duration ReachabilityLeaseDuration { get; }


        /// <summary>
        /// <see cref="PartialConfiguration"/>
        /// </summary>
        public bool PartialConfiguration { get; }

        /// <summary>
        /// Builds the shared Default from a natively initialized struct. The constructor reads
        /// every field while the struct is still initialized, and finalize runs afterwards on every
        /// path, including when a conversion throws.
        /// </summary>
        private static ParticipantBuiltinTopicData CreateDefault()
        {
            NativeInterface.Generated.DDS_ParticipantBuiltinTopicData.initialize(out var native);
            try
            {
                return new ParticipantBuiltinTopicData(ref native);
            }
            finally
            {
                NativeInterface.Generated.DDS_ParticipantBuiltinTopicData.finalize(ref native);
            }
        }

        /// <summary>
        /// Constructors to Create ParticipantBuiltinTopicData for testing purpose only
        /// </summary>
        /// <param name="key"> </param>
        public ParticipantBuiltinTopicData(in BuiltinTopicKey key)
        {
            // Only Key is set. Every other property keeps its type's default, so
            // DefaultUnicastLocators and TransportInfos are null and the numeric fields are zero.
            Key = key;
        }

        /// <summary>
        /// Reads the native struct by ref and does not finalize it; releasing it stays with the
        /// caller, as CreateDefault shows.
        /// </summary>
        internal ParticipantBuiltinTopicData(ref NativeInterface.Generated.DDS_ParticipantBuiltinTopicData native)
        {
            Key = new BuiltinTopicKey(ref native.key);
            UserData = new UserData(ref native.user_data);
            Property = Property.FromNative(ref native.property);
            RtpsProtocolVersion = VersionHelper.FromNative(native.rtps_protocol_version);
            RtpsVendorId = new VendorId(ref native.rtps_vendor_id);
            DdsBuiltinEndpoints = native.dds_builtin_endpoints;
            // The native sequences become ImmutableLists, so these properties cannot be changed
            // after construction.
            DefaultUnicastLocators = native.default_unicast_locators.FromNative(Locator.FromNativeDelegate).ToImmutableList();
            ProductVersion = VersionHelper.FromNative(native.product_version);
            ParticipantName = new EntityName(ref native.participant_name);
            Partition = new Partition(ref native.partition);
            DomainId = native.domain_id;
            TransportInfos = native.transport_info.FromNative(Core.TransportInfo.FromNativeDelegate).ToImmutableList();
            ReachabilityLeaseDuration = native.reachability_lease_duration.FromNative();
            PartialConfiguration = native.partial_configuration.FromNative();
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
            => Key.GetHashCode();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object with which to compare the current object.</param>
        /// <returns>true if obj and this instance are equal; otherwise false </returns>
        public override bool Equals(object other)
            => Equals(other as ParticipantBuiltinTopicData);

        /// <summary>
        /// Determines whether the <see cref="ParticipantBuiltinTopicData"/> is equal to the current object.
        /// </summary>
        /// <param name="other">The <see cref="ParticipantBuiltinTopicData"/> object with which to compare the current object.</param>
        /// <returns>true if obj and this instance are equal; otherwise false </returns>
        public bool Equals(ParticipantBuiltinTopicData other)
        {
            // A null argument is never equal. Equals(object) relies on this, because the as cast
            // yields null for an object of another type.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Every field must match. The lists are compared element by element in order, so
            // locators [A, B] and [B, A] make two instances unequal. GetHashCode uses Key alone,
            // which equal instances always share.
            return
                Key.Equals(other.Key)
                &&
                object.Equals(UserData, other.UserData)
                &&
                object.Equals(Property, other.Property)
                &&
                object.Equals(RtpsProtocolVersion, other.RtpsProtocolVersion)
                &&
                object.Equals(RtpsVendorId, other.RtpsVendorId)
                &&
                DdsBuiltinEndpoints == other.DdsBuiltinEndpoints
                &&
                ListsEqual(DefaultUnicastLocators, other.DefaultUnicastLocators)
                &&
                object.Equals(ProductVersion, other.ProductVersion)
                &&
                object.Equals(ParticipantName, other.ParticipantName)
                &&
                object.Equals(Partition, other.Partition)
                &&
                DomainId == other.DomainId
                &&
                ListsEqual(TransportInfos, other.TransportInfos)
                &&
                ReachabilityLeaseDuration.Equals(other.ReachabilityLeaseDuration)
                &&
                PartialConfiguration == other.PartialConfiguration;
        }

        private static bool ListsEqual<T>(ImmutableList<T> a, ImmutableList<T> b)
            => a == null || b == null ? ReferenceEquals(a, b) : a.SequenceEqual(b);

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns> A string that represents the current object. </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append('[');
            // A null name is left out instead of printing an empty entry.
            if (ParticipantName.Name != null)
            {
                sb.Append("ParticipantName = ").Append(ParticipantName.Name).Append(", ");
            }
            sb.Append("Key = ").Append(Key).Append(", DomainId = ").Append(DomainId).Append(", ProductVersion = ").Append(ProductVersion);
            // Partitions are printed only when at least one exists, for example [Key = K, DomainId
            // = 3, ProductVersion = V, Partition = [A, B], ...].
            if (Partition.Name.Any())
            {
                sb.Append(", Partition = [").Append(string.Join(", ", Partition.Name)).Append(']');
            }
            // The trailing ellipsis marks that the remaining fields are not printed.
            sb.Append(", ...]");
            return sb.ToString();
        }
    }
}
