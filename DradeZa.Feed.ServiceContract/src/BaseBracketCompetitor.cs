/*
 * Carries one competitor's entry in a bracket: position, start order, code, result fields, an
 * optional link to a previous bracket and a sequence of extension details. Apart from Pos and
 * Details, every member is optional and starts as null. Clone goes through the copy constructor,
 * which deep-copies Previous and each detail. Equals checks every member in declaration order, and
 * GetHashCode mirrors it, except that Details adds only its count.
 */
namespace DradeZa.Feed.ServiceContract
{

    using System;
    using System.Linq;

    using Omg.Types;

    using Renlarex.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseBracketCompetitor : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseBracketCompetitor>
    {

        /// <summary>
        /// Bracket position.
        /// </summary>
        public int Pos { get; set; }

        /// <summary>
        /// Competitor start order in Bracket.
        /// </summary>
        [Optional]
        [Bound(10L)]
        public string StartOrder { get; set; }

        /// <summary>
        /// Competitor code in Bracket.
        /// </summary>
        [Optional]
        [Bound(40L)]
        public string Code { get; set; }

        /// <summary>
        /// Competition result status.
        /// </summary>
        [Optional]
        [Bound(10L)]
        public string Status { get; set; }

        /// <summary>
        /// Wins/Losses/Ties W=Winner/L=Loser/T=Tied.
        /// </summary>
        [Optional]
        [Bound(3L)]
        public string WLT { get; set; }

        /// <summary>
        /// Used to identify a further position in case of ties.
        /// </summary>
        [Optional]
        [Bound(10L)]
        public string Rank { get; set; }

        /// <summary>
        /// Raw value for results and difference in relation to result.
        /// </summary>
        [Optional]
        [Bound(12L)]
        public string Result { get; set; }

        [Optional]
        [Bound(12L)]
        public string Diff { get; set; }

        /// <summary>
        /// Individual or Team overall ranking/qualification.
        /// i.e: Q-1R on standard-competition, Q on iteration.
        /// </summary>
        [Optional]
        [Bound(10L)]
        public string QualificationMark { get; set; }

        [Optional]
        [Bound(5L)]
        public string IRM { get; set; }

        /// <summary>
        /// Competitor reference to previous Bracket.
        /// </summary>
        [Optional]
        public BasePrevious Previous { get; set; }

        /// <summary>
        /// Additional information such as leading lane position.
        /// </summary>
        public ISequence<BaseExtension> Details { get; }


        /// <summary>
        /// Only Details is allocated here; Previous and the optional strings stay null until they
        /// are set.
        /// </summary>
        public BaseBracketCompetitor() {
            Details = new Sequence<BaseExtension>();
        }

        /// <summary>
        /// Every argument is stored as given; Previous and the Details sequence are kept by
        /// reference rather than copied.
        /// </summary>
        public BaseBracketCompetitor(
        int Pos, 
        string StartOrder, 
        string Code, 
        string Status, 
        string WLT, 
        string Rank, 
        string Result, 
        string Diff, 
        string QualificationMark, 
        string IRM, 
        BasePrevious Previous, 
        ISequence<BaseExtension> Details
        )
        {
            this.Pos = Pos;
            this.StartOrder = StartOrder;
            this.Code = Code;
            this.Status = Status;
            this.WLT = WLT;
            this.Rank = Rank;
            this.Result = Result;
            this.Diff = Diff;
            this.QualificationMark = QualificationMark;
            this.IRM = IRM;
            this.Previous = Previous;
            this.Details = Details;
        }

        public BaseBracketCompetitor(BaseBracketCompetitor other)
        {
            if (other == null) {
                return;
            }
            Pos = other.Pos;
            StartOrder = other.StartOrder;
            Code = other.Code;
            Status = other.Status;
            WLT = other.WLT;
            Rank = other.Rank;
            Result = other.Result;
            Diff = other.Diff;
            QualificationMark = other.QualificationMark;
            IRM = other.IRM;
            // Previous is copied only when present, so a null stays null rather than being passed
            // to the BasePrevious copy constructor.
            if (other.Previous != null) {
                Previous = new BasePrevious(other.Previous);
            }
            // Each detail is copied through its own copy constructor, so the clone shares no
            // extension objects with the source.
            Details = new Sequence<BaseExtension>(other.Details.Select(element => 
            new BaseExtension(element)));
        }

        /// <summary>
        /// Returns a deep copy built by the copy constructor, typed as object as ICloneable
        /// requires.
        /// </summary>
        public object Clone()
        {
            return new BaseBracketCompetitor(this);
        }

        /// <summary>
        /// HashCode.Add uses zero for a null member, so the optional strings and Previous may be
        /// null here. Details contributes only its Count, which equal objects share.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Pos);
            hashCode.Add(StartOrder);
            hashCode.Add(Code);
            hashCode.Add(Status);
            hashCode.Add(WLT);
            hashCode.Add(Rank);
            hashCode.Add(Result);
            hashCode.Add(Diff);
            hashCode.Add(QualificationMark);
            hashCode.Add(IRM);
            hashCode.Add(Previous);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseBracketCompetitor other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // The optional strings and Previous go through object.Equals. It treats two nulls as
            // equal and a null against a value as unequal, and otherwise calls the value's own
            // Equals. For example, two entries with Pos 1, the same Code, WLT "W" and both Rank
            // null still compare equal at that point, but one with Rank "1" and one with Rank null
            // do not.
            if (Pos.Equals(other.Pos)) {
                if (object.Equals(StartOrder, other.StartOrder)) {
                    if (object.Equals(Code, other.Code)) {
                        if (object.Equals(Status, other.Status)) {
                            if (object.Equals(WLT, other.WLT)) {
                                if (object.Equals(Rank, other.Rank)) {
                                    if (object.Equals(Result, other.Result)) {
                                        if (object.Equals(Diff, other.Diff)) {
                                            if (object.Equals(QualificationMark, other.QualificationMark)) {
                                                if (object.Equals(IRM, other.IRM)) {
                                                    if (object.Equals(Previous, other.Previous)) {
                                                        // Details must match in count and order, item by
                                                        // item, through each extension's Equals.
                                                        return Details.SequenceEqual(other.Details);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An argument of any other type becomes null through the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as BaseBracketCompetitor);
        }

        /// <summary>
        /// Text formatting is delegated to the shared BaseBracketCompetitorSupport instance.
        /// </summary>
        public override string ToString() {
            return BaseBracketCompetitorSupport.Instance.ToString(this);
        }
    } // class BaseBracketCompetitor
} // namespace DradeZa.Feed.ServiceContract
