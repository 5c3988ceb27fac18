/*
 * Holds the settings of a dedicated monitoring participant: an enable flag, domain id, QoS profile
 * name and a list of collector peers. The list is kept as an ImmutableList builder so peers can be
 * added or removed before Build creates the settings from this builder.
 */
using System.Collections.Immutable;
using Renlarex.Utility;

#pragma warning disable CA1724  // type names should not match namespaces, naming cannot be changed

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringDedicatedParticipantSettingsBuilder
    {
        public MonitoringDedicatedParticipantSettingsBuilder(MonitoringDedicatedParticipantSettings data)
        {
            Enable = data.Enable;
            DomainId = data.DomainId;
            ParticipantQosProfileName = data.ParticipantQosProfileName;
            // ToBuilder gives a mutable builder, so adding or removing peers here leaves the
            // source's immutable list unchanged.
            CollectorInitialPeers = data.CollectorInitialPeers.ToBuilder();
        }

        /// <summary>
        /// CollectorInitialPeers is not created here and stays null until a builder is assigned.
        /// </summary>
        internal MonitoringDedicatedParticipantSettingsBuilder()
        { }

        public bool Enable { get; set; }

        public int DomainId { get; set; }

        /// <summary>
        /// These attributes let ParticipantQosProfileName be null.
        /// </summary>
        [MaybeNull, AllowNull]
        public string ParticipantQosProfileName { get; set; }

        public ImmutableList<string>.Builder CollectorInitialPeers { get; set; }

        public MonitoringDedicatedParticipantSettings Build()
        {
            return new MonitoringDedicatedParticipantSettings(this);
        }
    }
}
