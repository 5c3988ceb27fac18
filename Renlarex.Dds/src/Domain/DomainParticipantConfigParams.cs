using System;
using System.Linq;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Domain
{
    using Renlarex.Dds.Core;

    /// <summary>
    /// Determines parameters to configure a <see cref="DomainParticipant" />.
    /// </summary>
    public sealed class DomainParticipantConfigParams : IEquatable<DomainParticipantConfigParams>
    {
        /// <summary>
        /// The domain ID.
        /// </summary>
        public int DomainId { get; set; }

        /// <summary>
        /// Participant name.
        /// </summary>
        public string ParticipantName { get; set; }

        /// <summary>
        /// The QoS library to load the participant QoS from.
        /// </summary>
        public string ParticipantQosLibraryName { get; set; }

        /// <summary>
        /// The QoS profile to load the participant QoS from.
        /// </summary>
        public string ParticipantQosProfileName { get; set; }

        /// <summary>
        /// The QoS library to load all other domain's entities QoS from.
        /// </summary>
        public string DomainEntityQosLibraryName { get; set; }

        /// <summary>
        /// The QoS profile to load all other domain's entities QoS from.
        /// </summary>
        public string DomainEntityQosProfileName { get; set; }

        /// <summary>
        /// Initializes an instance.
        /// For default values see <see cref="Core.ParticipantQos" />
        /// </summary>
        public DomainParticipantConfigParams()
        {
            // Defaults come from the native initializer, so these managed defaults always match
            // what the native library sets. The native struct is only read here.
            DDS_DomainParticipantConfigParams_t native;
            DDS_DomainParticipantConfigParams_t.initialize(out native);
            try
            {
                DomainId = native.domain_id;
                ParticipantName = StringHelper.FromNative(native.participant_name);
                ParticipantQosLibraryName = StringHelper.FromNative(native.participant_qos_library_name);
                ParticipantQosProfileName = StringHelper.FromNative(native.participant_qos_profile_name);
                DomainEntityQosLibraryName = StringHelper.FromNative(native.domain_entity_qos_library_name);
                DomainEntityQosProfileName = StringHelper.FromNative(native.domain_entity_qos_profile_name);
            }
            finally
            {
                // Runs even when a string conversion throws, so whatever initialize allocated is
                // released on every path.
                DDS_DomainParticipantConfigParams_t.finalize(ref native);
            }
        }

        /// <summary>
        /// Converts this instance to its native representation.
        /// </summary>
        internal void ToNative(ref DDS_DomainParticipantConfigParams_t native)
        {
            // Writes into a struct the caller owns. The caller also stays responsible for
            // finalizing it, because this method never does.
            native.domain_id = DomainId;
            StringHelper.ToNative(ParticipantName, ref native.participant_name);
            StringHelper.ToNative(ParticipantQosLibraryName, ref native.participant_qos_library_name);
            StringHelper.ToNative(ParticipantQosProfileName, ref native.participant_qos_profile_name);
            StringHelper.ToNative(DomainEntityQosLibraryName, ref native.domain_entity_qos_library_name);
            StringHelper.ToNative(DomainEntityQosProfileName, ref native.domain_entity_qos_profile_name);
        }

        
        /// <summary>
        /// Hashes exactly the six values Equals compares, so equal instances hash alike. All
        /// properties have public setters, so changing one after the instance is stored in a hash
        /// set or used as a dictionary key changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(DomainId);
            hash.Add(ParticipantName);
            hash.Add(ParticipantQosLibraryName);
            hash.Add(ParticipantQosProfileName);
            hash.Add(DomainEntityQosLibraryName);
            hash.Add(DomainEntityQosProfileName);
            return hash.ToHashCode();
        }

        public override bool Equals(object? other)
        {
            // A null argument or an object of another type becomes null through 'as' and so
            // compares unequal.
            return Equals (other as DomainParticipantConfigParams);
        }

        public bool Equals(DomainParticipantConfigParams? other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // String == compares content ordinally. Two null names are equal, while a null name
            // and an empty name are not.
            return DomainId == other.DomainId
                && ParticipantName == other.ParticipantName
                && ParticipantQosLibraryName == other.ParticipantQosLibraryName
                && ParticipantQosProfileName == other.ParticipantQosProfileName
                && DomainEntityQosLibraryName == other.DomainEntityQosLibraryName
                && DomainEntityQosProfileName == other.DomainEntityQosProfileName;
        }
    }
}
