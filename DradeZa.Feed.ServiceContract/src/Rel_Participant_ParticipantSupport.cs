/*
 * Gives the DDS layer type support for Rel_Participant_Participant, joining its plugin with a
 * dynamic type that is built only on demand.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Participant to participant relations
    /// </summary>
    public class Rel_Participant_ParticipantSupport : TypeSupport<Rel_Participant_Participant>
    {
        public Rel_Participant_ParticipantSupport() : base(new Rel_Participant_ParticipantPlugin(), new Lazy<DynamicType>(() => Rel_Participant_ParticipantPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Comes from the environment's factory rather than from a direct constructor call, and is
        /// created at most once per application domain.
        /// </summary>
        public static Rel_Participant_ParticipantSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_Participant_ParticipantSupport, Rel_Participant_Participant>();
    }
}
