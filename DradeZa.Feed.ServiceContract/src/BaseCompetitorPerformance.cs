/*
 * Groups the ordered performances of one participant under its identifier. The copy constructor,
 * used by Clone, rebuilds every performance through its own copy constructor, while the full
 * constructor keeps the caller's sequence. Equals requires the same identifier and the same
 * performances in the same order. The hash uses only the identifier and the count.
 */
namespace DradeZa.Feed.ServiceContract
{

    using System;
    using System.Linq;

    using Omg.Types;

    using Renlarex.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseCompetitorPerformance : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseCompetitorPerformance>
    {

        /// <summary>
        /// competitor participant identifier.
        /// </summary>
        [Key]
        [Bound(40L)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Ordered sequence of BasePerformance.
        /// </summary>
        public ISequence<BasePerformance> Performances { get; }


        /// <summary>
        /// Performances starts empty so items can be added right away. The property has no setter,
        /// so the sequence object is fixed after construction.
        /// </summary>
        public BaseCompetitorPerformance() {
            Performances = new Sequence<BasePerformance>();
        }

        public BaseCompetitorPerformance(
        string ParticipantId, 
        ISequence<BasePerformance> Performances
        )
        {
            this.ParticipantId = ParticipantId;
            this.Performances = Performances;
        }

        public BaseCompetitorPerformance(BaseCompetitorPerformance other)
        {
            if (other == null) {
                return;
            }
            ParticipantId = other.ParticipantId;
            // This is a deep copy: the clone's performances are new objects. The source sequence
            // must be non-null.
            Performances = new Sequence<BasePerformance>(other.Performances.Select(element => 
            new BasePerformance(element)));
        }

        public object Clone()
        {
            return new BaseCompetitorPerformance(this);
        }

        /// <summary>
        /// Using Performances.Count keeps the hash consistent with Equals. Two entries for one
        /// participant with three performances each hash alike, and SequenceEqual then compares the
        /// items.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(ParticipantId);
            hashCode.Add(Performances.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseCompetitorPerformance other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            if (ParticipantId.Equals(other.ParticipantId)) {
                return Performances.SequenceEqual(other.Performances);
            }
            return false;
        }

        public override bool Equals(object obj) {
            return Equals(obj as BaseCompetitorPerformance);
        }

        public override string ToString() {
            return BaseCompetitorPerformanceSupport.Instance.ToString(this);
        }
    } // class BaseCompetitorPerformance
} // namespace DradeZa.Feed.ServiceContract
