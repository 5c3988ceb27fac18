/*
 * Describes a parent link between two tournament nodes, with a type and an order, as a transport
 * object that also carries the shared Source, StfTime and TimeCode header values. The copy
 * constructor rebuilds each header value and is what Clone returns, while the field-by-field
 * constructor keeps whatever references it is given. Equals and GetHashCode both cover all seven
 * properties, so two links match only when both ids, the type, the order and all three header
 * values match.
 */
namespace DradeZa.Feed.ServiceContract
{
    using System.Linq;
    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Types;

    [StateInfo]
    public class Rel_TournamentNode_TournamentNode : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<Rel_TournamentNode_TournamentNode>
    {
        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Unique identifier of the node
        /// </summary>
        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        /// <summary>
        /// Also marked [Key], along with TournamentNodeId; both ids take part in Equals and
        /// GetHashCode.
        /// </summary>
        [Key]
        [Bound(80)]
        public string ParentTournamentNodeId { get; set; } = string.Empty;

        public Rel_TournamentNode_TournamentNodeTypeKind Type { get; set; }

        public int Order { get; set; }

        public Rel_TournamentNode_TournamentNode()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // Only this constructor sets UNDEFINED; the copy constructor, when given null, leaves
            // Type at the enum's zero value.
            this.Type = Rel_TournamentNode_TournamentNodeTypeKind.UNDEFINED;

        }

        /// <summary>
        /// Stores each argument as given, with no copy and no null check, so the caller's header
        /// objects stay shared with this instance.
        /// </summary>
        public Rel_TournamentNode_TournamentNode(
            BaseSource Source,
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string TournamentNodeId,
            string ParentTournamentNodeId,
            Rel_TournamentNode_TournamentNodeTypeKind Type,
            int Order)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.ParentTournamentNodeId = ParentTournamentNodeId;
            this.Type = Type;
            this.Order = Order;
        }

        public Rel_TournamentNode_TournamentNode(Rel_TournamentNode_TournamentNode other)
        {
            // On null the body returns early: the ids stay empty from their initializers, Order
            // stays 0, and the three header values stay null.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.TournamentNodeId = other.TournamentNodeId;
            this.ParentTournamentNodeId = other.ParentTournamentNodeId;
            this.Type = other.Type;
            this.Order = other.Order;
        }

        /// <summary>
        /// The copy shares the id strings, since strings are immutable, but gets header values
        /// rebuilt by their own copy constructors.
        /// </summary>
        public object Clone()
        {
            return new Rel_TournamentNode_TournamentNode(this);
        }

        public override int GetHashCode()
        {
            // HashCode.Add goes through the default equality comparer, so a null header value adds
            // 0; every property that Equals compares is added, so equal instances hash alike.
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Source);
            hashCode.Add(this.StfTime);
            hashCode.Add(this.TimeCode);
            hashCode.Add(this.TournamentNodeId);
            hashCode.Add(this.ParentTournamentNodeId);
            hashCode.Add(this.Type);
            hashCode.Add(this.Order);

            return hashCode.ToHashCode();
        }

        public bool Equals(Rel_TournamentNode_TournamentNode other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Header values are compared with their own Equals, so they must be set on this
            // instance; the ids are compared ordinally and case-sensitively, so "N1" and "n1"
            // differ.
            return
                this.Source.Equals(other.Source)
            &&
                this.StfTime.Equals(other.StfTime)
            &&
                this.TimeCode.Equals(other.TimeCode)
            &&
                this.TournamentNodeId.Equals(other.TournamentNodeId)
            &&
                this.ParentTournamentNodeId.Equals(other.ParentTournamentNodeId)
            &&
                this.Type.Equals(other.Type)
            &&
                this.Order.Equals(other.Order);
        }

        /// <summary>
        /// Null, or an object of another type, fails the as cast and reaches the typed Equals as
        /// null, which returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Rel_TournamentNode_TournamentNode);
        }

        public override string ToString()
        {
            return Rel_TournamentNode_TournamentNodeSupport.Instance.ToString(this);
        }
    }

}
