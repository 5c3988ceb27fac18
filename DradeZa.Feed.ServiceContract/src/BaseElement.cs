using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.ServiceContract
{

    /// <summary>
    /// A judged element keyed on Type, Code and Pos together. Two elements with the same Type and
    /// Code but a different Pos are different instances.
    /// </summary>
    public class BaseElement :
        IDataTransportType,
        System.ICloneable /* optional - if you want to be able to make copies, recommended */,
        System.IEquatable<BaseElement> /* optional - if you want equality, recommended */

    {

        public BaseElement()
        {
            this.Judges = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseJudge>();
            this.Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>();
        }

        // Properties:

        // This member is an @Key and represented the current Type.
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string Type { get; set; } = string.Empty;

        // This member is an @Key and represented the current Code.
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string Code { get; set; } = string.Empty;

        // This member is an @Key and represented the current Pos.
        [Omg.Types.Key]
        [Omg.Types.Bound(10)]
        public string Pos { get; set; } = string.Empty;

        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string Base { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string GOE { get; set; }

        /// <summary>
        /// Required and empty by default, unlike Base, GOE and Penalty, which are optional and may
        /// be null.
        /// </summary>
        [Omg.Types.Bound(10)]
        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// Null means no rank is present.
        /// </summary>
        [Omg.Types.Optional]
        public DradeZa.Feed.ServiceContract.BaseRank Rank { get; set; } = null;

        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string Penalty { get; set; }

        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseJudge> Judges { get; }

        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details { get; }

        #region Constructors

        /**
         * <summary>Create a BaseElement from parameters.</summary>
         * <param name="Type">The initial value. </param>
         * <param name="Code">The initial value. </param>
         * <param name="Pos">The initial value. </param>
         * <param name="Base">The initial value. </param>
         * <param name="GOE">The initial value. </param>
         * <param name="Value">The initial value. </param>
         * <param name="Rank">The initial value. </param>
         * <param name="Penalty">The initial value. </param>
         * <param name="Judges">The initial value. </param>
         * <param name="Details">The initial value. </param>
         */
        public BaseElement(
            string Type,
            string Code,
            string Pos,
            string Base,
            string GOE,
            string Value,
            DradeZa.Feed.ServiceContract.BaseRank Rank,
            string Penalty,
            Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseJudge> Judges,
            Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details)
        {

            this.Type = Type;
            this.Code = Code;
            this.Pos = Pos;
            this.Base = Base;
            this.GOE = GOE;
            this.Value = Value;
            this.Rank = Rank;
            this.Penalty = Penalty;
            // Judges and Details are stored by reference, so the caller's sequences become this
            // record's sequences.
            this.Judges = Judges;
            this.Details = Details;
        }

        /**
         * <summary>Create a BaseElement from an existing object.</summary>
         */
        public BaseElement(BaseElement other)
        {
            if (other is null)
            {
                return;
            }

            this.Type = other.Type;
            this.Code = other.Code;
            this.Pos = other.Pos;
            this.Base = other.Base;
            this.GOE = other.GOE;
            this.Value = other.Value;
            // Rank is copied only when present, so a null Rank stays null in the copy.
            if (other.Rank != null)
            {
                this.Rank = new BaseRank(other.Rank);
            }
            this.Penalty = other.Penalty;
            // Judges and Details are rebuilt from copies of each element, so changing the copy's
            // judges leaves the source untouched.
            Judges = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseJudge>(other.Judges.Select(element => new BaseJudge(element)));
            Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        /**
         * <summary>Create a copy of a BaseElement.</summary>
         */
        public object Clone()
        {
            return new BaseElement(this);
        }

        #endregion

        // -- Hashing & Equals: --------------------------------------------

        /**
         * <summary>Returns a hashcode for this instance.</summary>
         * <return>hashcode for this instance.</return>
         */
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Type);
            hashCode.Add(this.Code);
            hashCode.Add(this.Pos);
            hashCode.Add(this.Base);
            hashCode.Add(this.GOE);
            hashCode.Add(this.Value);
            hashCode.Add(this.Rank);
            hashCode.Add(this.Penalty);
            // Sequence lengths stand in for their contents. Two elements with the same scalar
            // fields and 3 judges each hash alike even if the judges differ. Equals then compares
            // the judges one by one.
            hashCode.Add(this.Judges.Count);
            hashCode.Add(this.Details.Count);
            return hashCode.ToHashCode();
        }

        /**
         * <summary>Check if the other object is the same as this instance.</summary>
         * <return><c>true</c> if the other object is the same as this instance.</return>
         */
        public bool Equals(BaseElement other)
        {
            if (other is null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The three key strings and Value use instance Equals and must be non-null. Base, GOE,
            // Rank and Penalty allow null on either side.
            return
                this.Type.Equals(other.Type) &&
               this.Code.Equals(other.Code) &&
               this.Pos.Equals(other.Pos) &&
               object.Equals(this.Base, other.Base) &&
               object.Equals(this.GOE, other.GOE) &&
               this.Value.Equals(other.Value) &&
               object.Equals(this.Rank, other.Rank) &&
               object.Equals(this.Penalty, other.Penalty) &&
               this.Judges.SequenceEqual(other.Judges) &&
               this.Details.SequenceEqual(other.Details);
        }

        /// <summary>
        /// Anything that is not a BaseElement, including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
            => this.Equals(obj as BaseElement);

        public override string ToString()
            => BaseElementSupport.Instance.ToString(this);

    }

} // namespace DradeZa.Feed.ServiceContract

/******************* End of file *******************/
