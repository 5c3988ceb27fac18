/*
 * Carries the start data of one participant as a value object for the data message bus. It has an
 * integer Order as key, fourteen optional text and flag members, and three sequences of related
 * participants, planned elements and extension details. The default constructor leaves the
 * optional members null and creates the three sequences empty. The copy constructor deep-copies
 * the sequences element by element, and GetHashCode and Equals cover all eighteen members in the
 * same order. A new member has to go into the value constructor, the copy constructor, GetHashCode
 * and Equals alike.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Start data of a participant, keyed by Order; everything but the sequences is optional.
    /// Written from the members that BaseStartPlugin describes and BaseStartUnmanaged reads and writes.
    /// </summary>
    public class BaseStart : IDataTransportType, System.ICloneable, System.IEquatable<BaseStart>
    {
        /// <summary>
        /// Order is the only key member and, as an int, defaults to 0, so default-built starts all
        /// share the key 0 until it is set.
        /// </summary>
        [Key]
        public int Order { get; set; }

        [Bound(10)]
        [Optional]
        public string Bib { get; set; }

        [Bound(40)]
        [Optional]
        public string Position { get; set; }

        [Bound(40)]
        [Optional]
        public string PositionGroup { get; set; }

        [Bound(10)]
        [Optional]
        public string Row { get; set; }

        [Bound(12)]
        [Optional]
        public string StartTime { get; set; }

        [Bound(10)]
        [Optional]
        public string Color { get; set; }

        [Bound(10)]
        [Optional]
        public string FactoredPercentage { get; set; }

        [Bound(10)]
        [Optional]
        public string Class { get; set; }

        [Bound(40)]
        [Optional]
        public string Role { get; set; }

        [Bound(5)]
        [Optional]
        public string UniformNumber { get; set; }

        /// <summary>
        /// The flags are nullable, so an unset value stays distinct from false; for Equals, null,
        /// true and false are three different states.
        /// </summary>
        [Optional]
        public bool? IsStarting { get; set; }

        [Optional]
        public bool? IsGoalKeeper { get; set; }

        public Omg.Types.ISequence<BaseActor> RelatedParticipants { get; }

        [Bound(10)]
        [Optional]
        public string Card { get; set; }

        [Bound(20)]
        [Optional]
        public string Status { get; set; }

        public Omg.Types.ISequence<BaseElement> PlannedElements { get; }

        public Omg.Types.ISequence<BaseExtension> Details { get; }

        public BaseStart()
        {
            // Only the sequences are created here, because Count in GetHashCode and SequenceEqual
            // in Equals need them non-null; the optional members stay null.
            RelatedParticipants = new Renlarex.Types.Sequence<BaseActor>();
            PlannedElements = new Renlarex.Types.Sequence<BaseElement>();
            Details = new Renlarex.Types.Sequence<BaseExtension>();
        }

        public BaseStart(
            int Order,
            string Bib,
            string Position,
            string PositionGroup,
            string Row,
            string StartTime,
            string Color,
            string FactoredPercentage,
            string Class,
            string Role,
            string UniformNumber,
            bool? IsStarting,
            bool? IsGoalKeeper,
            Omg.Types.ISequence<BaseActor> RelatedParticipants,
            string Card,
            string Status,
            Omg.Types.ISequence<BaseElement> PlannedElements,
            Omg.Types.ISequence<BaseExtension> Details)
        {
            this.Order = Order;
            this.Bib = Bib;
            this.Position = Position;
            this.PositionGroup = PositionGroup;
            this.Row = Row;
            this.StartTime = StartTime;
            this.Color = Color;
            this.FactoredPercentage = FactoredPercentage;
            this.Class = Class;
            this.Role = Role;
            this.UniformNumber = UniformNumber;
            this.IsStarting = IsStarting;
            this.IsGoalKeeper = IsGoalKeeper;
            // The three sequences are kept as the caller's instances rather than copied, unlike in
            // the copy constructor.
            this.RelatedParticipants = RelatedParticipants;
            this.Card = Card;
            this.Status = Status;
            this.PlannedElements = PlannedElements;
            this.Details = Details;
        }

        public BaseStart(BaseStart other)
        {
            if (other is null)
            {
                // A null source leaves Order at 0 and the optional members null.
                return;
            }

            Order = other.Order;
            Bib = other.Bib;
            Position = other.Position;
            PositionGroup = other.PositionGroup;
            Row = other.Row;
            StartTime = other.StartTime;
            Color = other.Color;
            FactoredPercentage = other.FactoredPercentage;
            Class = other.Class;
            Role = other.Role;
            UniformNumber = other.UniformNumber;
            IsStarting = other.IsStarting;
            IsGoalKeeper = other.IsGoalKeeper;
            // Each related participant, planned element and detail is rebuilt through its type's
            // copy constructor, so the clone shares no element object with the source. The scalar
            // members can be assigned directly because strings are immutable and the flags are
            // values.
            RelatedParticipants = new Renlarex.Types.Sequence<BaseActor>(other.RelatedParticipants.Select(element => new BaseActor(element)));
            Card = other.Card;
            Status = other.Status;
            PlannedElements = new Renlarex.Types.Sequence<BaseElement>(other.PlannedElements.Select(element => new BaseElement(element)));
            Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new BaseStart(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Order);
            hashCode.Add(Bib);
            hashCode.Add(Position);
            hashCode.Add(PositionGroup);
            hashCode.Add(Row);
            hashCode.Add(StartTime);
            hashCode.Add(Color);
            hashCode.Add(FactoredPercentage);
            hashCode.Add(Class);
            hashCode.Add(Role);
            hashCode.Add(UniformNumber);
            hashCode.Add(IsStarting);
            hashCode.Add(IsGoalKeeper);
            // Each sequence adds only its Count, in its member position. For example, two starts
            // that differ only in the content of one planned element hash alike, and Equals then
            // tells them apart.
            hashCode.Add(RelatedParticipants.Count);
            hashCode.Add(Card);
            hashCode.Add(Status);
            hashCode.Add(PlannedElements.Count);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseStart other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // object.Equals compares the optional members null-safely: two nulls are equal, while
            // a null Bib against an empty Bib, or a null IsStarting against false, is unequal. The
            // sequences compare element by element in order, so the same related participants
            // listed in another order make the starts unequal.
            return Order.Equals(other.Order)
                && object.Equals(Bib, other.Bib)
                && object.Equals(Position, other.Position)
                && object.Equals(PositionGroup, other.PositionGroup)
                && object.Equals(Row, other.Row)
                && object.Equals(StartTime, other.StartTime)
                && object.Equals(Color, other.Color)
                && object.Equals(FactoredPercentage, other.FactoredPercentage)
                && object.Equals(Class, other.Class)
                && object.Equals(Role, other.Role)
                && object.Equals(UniformNumber, other.UniformNumber)
                && object.Equals(IsStarting, other.IsStarting)
                && object.Equals(IsGoalKeeper, other.IsGoalKeeper)
                && RelatedParticipants.SequenceEqual(other.RelatedParticipants)
                && object.Equals(Card, other.Card)
                && object.Equals(Status, other.Status)
                && PlannedElements.SequenceEqual(other.PlannedElements)
                && Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            // A non-BaseStart argument becomes null through as, so the result is false.
            return Equals(obj as BaseStart);
        }

        public override string ToString()
        {
            return BaseStartSupport.Instance.ToString(this);
        }
    }
}
