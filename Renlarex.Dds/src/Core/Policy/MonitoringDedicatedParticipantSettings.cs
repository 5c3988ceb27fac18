/*
 * Describes a dedicated monitoring participant as an on/off flag, a domain id, an optional QoS
 * profile name and a list of collector initial peers. It is immutable and converts to and from the
 * native settings struct. The peer list crosses the native boundary through CStringSeq, while the
 * flag and the name use the shared bool and string helpers. Instances come from a builder or from
 * native data, and With returns a modified copy.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringDedicatedParticipantSettings
    : IEquatable<MonitoringDedicatedParticipantSettings>
    {
        internal MonitoringDedicatedParticipantSettings(
            MonitoringDedicatedParticipantSettingsBuilder data)
        {
            Enable = data.Enable;
            DomainId = data.DomainId;
            ParticipantQosProfileName = data.ParticipantQosProfileName;
            // The builder keeps the peers in a list builder, and ToImmutable fixes them for the
            // new instance.
            CollectorInitialPeers = data.CollectorInitialPeers.ToImmutable();
        }

        internal MonitoringDedicatedParticipantSettings(
            ref DDS_MonitoringDedicatedParticipantSettings native)
        {
            Enable = native.enable.FromNative();
            DomainId = native.domain_id;
            ParticipantQosProfileName =
                StringHelper.FromNative(native.participant_qos_profile_name);

            // Reads the native string sequence into a managed immutable list. Equality later
            // compares the peers in the order this list holds them.
            CollectorInitialPeers =
                CStringSeq.FromNative(ref native.collector_initial_peers)
                .ToImmutableList();
        }

        public bool Enable { get; }
        public int DomainId { get; }

        [MaybeNull]
        public string ParticipantQosProfileName { get; }

        public ImmutableList<string> CollectorInitialPeers { get; }

        /// <summary>
        /// Reached through the factory default's monitoring distribution settings on each access.
        /// </summary>
        public static MonitoringDedicatedParticipantSettings Default =>
            Domain.DomainParticipantFactoryQos.Default.Monitoring
            .DistributionSettings.DedicatedParticipant;

        public MonitoringDedicatedParticipantSettings With(
            Action<MonitoringDedicatedParticipantSettingsBuilder> build)
        {
            var builder =
                new MonitoringDedicatedParticipantSettingsBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref DDS_MonitoringDedicatedParticipantSettings native)
        {
            native.enable = Enable.ToNative();
            native.domain_id = DomainId;
            StringHelper.ToNative(
                ParticipantQosProfileName, ref native.participant_qos_profile_name);
            CStringSeq.ToNative(CollectorInitialPeers, ref native.collector_initial_peers);
        }

        public override bool Equals(object other)
        {
            return Equals(other as MonitoringDedicatedParticipantSettings);
        }

        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(Enable);
            hc.Add(DomainId);
            hc.Add(ParticipantQosProfileName);
            // Only the peer count enters the hash. For example, peers ["a", "b"] and ["b", "a"]
            // hash alike here but are unequal under the ordered SequenceEqual in Equals.
            hc.Add(CollectorInitialPeers.Count);
            return hc.ToHashCode();
        }

        public bool Equals(MonitoringDedicatedParticipantSettings other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Profile names use string ==, so two null names match. Peers are compared element by
            // element, in order, with the default string comparison.
            return Enable == other.Enable
                    && DomainId == other.DomainId
                    && ParticipantQosProfileName
                        == other.ParticipantQosProfileName
                    && CollectorInitialPeers.SequenceEqual(
                        other.CollectorInitialPeers);
        }
    }
}
