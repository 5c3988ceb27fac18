/*
 * Holds the lights shown for one participant at one tournament node, as an ordered list of light
 * values, with the Source, StfTime and TimeCode header values. The list is get-only: a constructor
 * supplies it and callers fill it in place. The copy constructor, used by Clone, rebuilds each
 * header value and each light, and Equals compares the lights in order while GetHashCode counts
 * them.
 */
namespace DradeZa.Feed.ServiceContract
{
    using System.Linq;
    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Types;

    [StateInfo]
    public class StartLight : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<StartLight>
    {
        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        /// <summary>
        /// Marked [Key] together with TournamentNodeId; both ids take part in Equals and the hash.
        /// </summary>
        [Key]
        [Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public ISequence<BaseLight> Lights { get; }

        public StartLight()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // Starts with an empty list, so Count and SequenceEqual work on a default instance.
            this.Lights = new Renlarex.Types.Sequence<BaseLight>();

        }

        /// <summary>
        /// The given sequence becomes Lights itself, so the caller and this instance share one
        /// list.
        /// </summary>
        public StartLight(
            BaseSource Source,
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string TournamentNodeId,
            string ParticipantId,
            ISequence<BaseLight> Lights)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.ParticipantId = ParticipantId;
            this.Lights = Lights;
        }

        public StartLight(StartLight other)
        {
            // With null the list and header values stay null and both ids stay empty strings.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.TournamentNodeId = other.TournamentNodeId;
            this.ParticipantId = other.ParticipantId;
            // Each light is rebuilt with its copy constructor, keeping the source order, so edits
            // to the copy's lights do not reach the source.
            this.Lights = new Renlarex.Types.Sequence<BaseLight>(other.Lights.Select(element => new BaseLight(element)));
        }

        public object Clone()
        {
            return new StartLight(this);
        }

        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Source);
            hashCode.Add(this.StfTime);
            hashCode.Add(this.TimeCode);
            hashCode.Add(this.TournamentNodeId);
            hashCode.Add(this.ParticipantId);
            // Only the number of lights is hashed: two start lights with 3 lights each, differing
            // in one light, hash alike but are unequal.
            hashCode.Add(this.Lights.Count);

            return hashCode.ToHashCode();
        }

        public bool Equals(StartLight other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual requires both lists to be set and compares lights pairwise in order,
            // so the same lights in another order do not match.
            return
                this.Source.Equals(other.Source)
            &&
                this.StfTime.Equals(other.StfTime)
            &&
                this.TimeCode.Equals(other.TimeCode)
            &&
                this.TournamentNodeId.Equals(other.TournamentNodeId)
            &&
                this.ParticipantId.Equals(other.ParticipantId)
            &&
                this.Lights.SequenceEqual(other.Lights);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as StartLight);
        }

        public override string ToString()
        {
            return StartLightSupport.Instance.ToString(this);
        }
    }

}
