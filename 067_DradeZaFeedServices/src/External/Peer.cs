using DradeZa.Feed.Infrastructure.Interfaces;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;
using DradeZa.Feed.Services.Internal.HealthState;

namespace DradeZa.Feed.Services.External
{
    /// <summary>
    /// A registered participant; its cluster name comes from the configuration's failover group.
    /// </summary>
    internal class Peer : HealthStateItem
    {
        #region Constructors

        /// <summary>
        /// The base constructor reads the configuration before the null check, so a null
        /// configuration fails there first.
        /// </summary>
        public Peer(IParticipantConfig configuration, PeerType peerType) :
            base(configuration.Id, configuration.Configuration.ParticipantName, configuration.Configuration.FailoverGroupName)
        {
            EnsureArg.IsNotNull(configuration, nameof(configuration));

            Id = configuration.Id;
            Configuration = configuration;
            PeerType = peerType;
        }

        #endregion

        #region Properties

        public string Id { get; private set; }

        public IParticipantConfig Configuration { get; private set; }

        public PeerType PeerType { get; private set; }

        /// <summary>
        /// Starts as true so a newly added compatible peer is included in the next published
        /// summary.
        /// </summary>
        public bool IsChanged { get; set; } = true;
        #endregion
    }
}
