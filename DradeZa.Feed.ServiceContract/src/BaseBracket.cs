/*
 * Models one bracket cell, placed by phase and position, holding its competitors and extra details
 * as child sequences. Copying is deep: the copy constructor, which Clone uses, rebuilds each child
 * through its own copy constructor. The full constructor instead keeps the caller's sequence
 * objects. Equality walks the children in order, and the hash uses only their counts.
 */
namespace DradeZa.Feed.ServiceContract
{

    using System;
    using System.Linq;

    using Omg.Types;

    using Renlarex.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// Bracket definition.
    /// </summary>
    public class BaseBracket : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseBracket>
    {

        /// <summary>
        /// Bracket unique Code.
        /// </summary>
        [Bound(20L)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Bracket phase (column number).
        /// </summary>
        public int Phase { get; set; }

        /// <summary>
        /// Bracket position in column.
        /// </summary>
        public int Pos { get; set; }

        /// <summary>
        /// Competitors in Bracket.
        /// </summary>
        public ISequence<BaseBracketCompetitor> Competitors { get; }

        /// <summary>
        /// Competitors displayed in Home/Away order.
        /// </summary>
        public bool IsHomeAwaySwitched { get; set; }

        /// <summary>
        /// Additional information such as scheduling.
        /// </summary>
        public ISequence<BaseExtension> Details { get; }


        /// <summary>
        /// The default constructor gives both child sequences fresh empty instances, so items can
        /// be added right away.
        /// </summary>
        public BaseBracket() {
            Competitors = new Sequence<BaseBracketCompetitor>();
            Details = new Sequence<BaseExtension>();
        }

        public BaseBracket(
        string Code, 
        int Phase, 
        int Pos, 
        ISequence<BaseBracketCompetitor> Competitors, 
        bool IsHomeAwaySwitched, 
        ISequence<BaseExtension> Details
        )
        {
            this.Code = Code;
            this.Phase = Phase;
            this.Pos = Pos;
            // The passed sequences are stored by reference, so later changes the caller makes
            // through them show up in this bracket.
            this.Competitors = Competitors;
            this.IsHomeAwaySwitched = IsHomeAwaySwitched;
            this.Details = Details;
        }

        public BaseBracket(BaseBracket other)
        {
            if (other == null) {
                return;
            }
            Code = other.Code;
            Phase = other.Phase;
            Pos = other.Pos;
            // Each competitor and detail is copied, so editing the clone's children leaves the
            // source untouched. The source's sequences must be non-null for Select to run.
            Competitors = new Sequence<BaseBracketCompetitor>(other.Competitors.Select(element => 
            new BaseBracketCompetitor(element)));
            IsHomeAwaySwitched = other.IsHomeAwaySwitched;
            Details = new Sequence<BaseExtension>(other.Details.Select(element => 
            new BaseExtension(element)));
        }

        public object Clone()
        {
            return new BaseBracket(this);
        }

        /// <summary>
        /// Child sequences add only their Count, and equal brackets have equal counts, so the hash
        /// stays consistent with Equals. For example, two brackets with the same code, phase and
        /// position and 2 competitors each hash the same even when the competitors differ; Equals
        /// then tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Code);
            hashCode.Add(Phase);
            hashCode.Add(Pos);
            hashCode.Add(Competitors.Count);
            hashCode.Add(IsHomeAwaySwitched);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseBracket other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            if (Code.Equals(other.Code)) {
                if (Phase.Equals(other.Phase)) {
                    if (Pos.Equals(other.Pos)) {
                        // SequenceEqual compares the lists item by item, in order, using each
                        // competitor's Equals. The same competitors listed in a different order
                        // therefore make the brackets unequal.
                        if (Competitors.SequenceEqual(other.Competitors)) {
                            if (IsHomeAwaySwitched.Equals(other.IsHomeAwaySwitched)) {
                                return Details.SequenceEqual(other.Details);
                            }
                        }
                    }
                }
            }
            return false;
        }

        public override bool Equals(object obj) {
            return Equals(obj as BaseBracket);
        }

        public override string ToString() {
            return BaseBracketSupport.Instance.ToString(this);
        }
    } // class BaseBracket
} // namespace DradeZa.Feed.ServiceContract
