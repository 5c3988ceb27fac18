using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.ServiceContract
{

    /// <summary>
    /// Generic extra value keyed on Type, Code, Pos and Unit together. The other members carry the
    /// value and optional attributes.
    /// </summary>
    public class BaseExtension :
        IDataTransportType,
        System.ICloneable /* optional - if you want to be able to make copies, recommended */,
        System.IEquatable<BaseExtension> /* optional - if you want equality, recommended */

    {

        /// <summary>
        /// All four key strings and Value start empty, not null, which Equals relies on. Every
        /// optional member starts null.
        /// </summary>
        public BaseExtension()
        {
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

        // This member is an @Key and represented the current Unit.
        [Omg.Types.Key]
        [Omg.Types.Bound(6)]
        public string Unit { get; set; } = string.Empty;

        /// <summary>
        /// Required and at most 500 characters. Value2 is optional and has the same bound.
        /// </summary>
        [Omg.Types.Bound(500)]
        public string Value { get; set; } = string.Empty;

        [Omg.Types.Optional]
        [Omg.Types.Bound(500)]
        public string Value2 { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(5)]
        public string IRM { get; set; }

        [Omg.Types.Optional]
        public DradeZa.Feed.ServiceContract.BaseRank Rank { get; set; } = null;

        [Omg.Types.Optional]
        [Omg.Types.Bound(12)]
        public string Difference { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string Speed { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string Move { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string Penalty { get; set; }

        /// <summary>
        /// Nullable flag where null means not set, which is distinct from false.
        /// </summary>
        [Omg.Types.Optional]
        public bool? IsDiscarded { get; set; } = null;

        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string Arrive { get; set; }

        [Omg.Types.Optional]
        public bool? IsChecked { get; set; } = null;

        /// <summary>
        /// Optional here and not part of the key, unlike the ParticipantId that keys the other
        /// records.
        /// </summary>
        [Omg.Types.Optional]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; }

        #region Constructors

        /**
         * <summary>Create a BaseExtension from parameters.</summary>
         * <param name="Type">The initial value. </param>
         * <param name="Code">The initial value. </param>
         * <param name="Pos">The initial value. </param>
         * <param name="Unit">The initial value. </param>
         * <param name="Value">The initial value. </param>
         * <param name="Value2">The initial value. </param>
         * <param name="IRM">The initial value. </param>
         * <param name="Rank">The initial value. </param>
         * <param name="Difference">The initial value. </param>
         * <param name="Speed">The initial value. </param>
         * <param name="Move">The initial value. </param>
         * <param name="Penalty">The initial value. </param>
         * <param name="IsDiscarded">The initial value. </param>
         * <param name="Arrive">The initial value. </param>
         * <param name="IsChecked">The initial value. </param>
         * <param name="ParticipantId">The initial value. </param>
         */
        public BaseExtension(
            string Type,
            string Code,
            string Pos,
            string Unit,
            string Value,
            string Value2,
            string IRM,
            DradeZa.Feed.ServiceContract.BaseRank Rank,
            string Difference,
            string Speed,
            string Move,
            string Penalty,
            bool? IsDiscarded,
            string Arrive,
            bool? IsChecked,
            string ParticipantId)
        {

            // Rank is stored by reference, so the caller's BaseRank is shared with this record.
            this.Type = Type;
            this.Code = Code;
            this.Pos = Pos;
            this.Unit = Unit;
            this.Value = Value;
            this.Value2 = Value2;
            this.IRM = IRM;
            this.Rank = Rank;
            this.Difference = Difference;
            this.Speed = Speed;
            this.Move = Move;
            this.Penalty = Penalty;
            this.IsDiscarded = IsDiscarded;
            this.Arrive = Arrive;
            this.IsChecked = IsChecked;
            this.ParticipantId = ParticipantId;
        }

        /**
         * <summary>Create a BaseExtension from an existing object.</summary>
         */
        public BaseExtension(BaseExtension other)
        {
            if (other is null)
            {
                return;
            }

            this.Type = other.Type;
            this.Code = other.Code;
            this.Pos = other.Pos;
            this.Unit = other.Unit;
            this.Value = other.Value;
            this.Value2 = other.Value2;
            this.IRM = other.IRM;
            // Rank is the only nested record and is deep-copied when present. The strings are
            // immutable and the nullable flags are values, so both are copied as is.
            if (other.Rank != null)
            {
                this.Rank = new BaseRank(other.Rank);
            }
            this.Difference = other.Difference;
            this.Speed = other.Speed;
            this.Move = other.Move;
            this.Penalty = other.Penalty;
            this.IsDiscarded = other.IsDiscarded;
            this.Arrive = other.Arrive;
            this.IsChecked = other.IsChecked;
            this.ParticipantId = other.ParticipantId;
        }

        /**
         * <summary>Create a copy of a BaseExtension.</summary>
         */
        public object Clone()
        {
            return new BaseExtension(this);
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
            hashCode.Add(this.Unit);
            hashCode.Add(this.Value);
            hashCode.Add(this.Value2);
            hashCode.Add(this.IRM);
            hashCode.Add(this.Rank);
            hashCode.Add(this.Difference);
            hashCode.Add(this.Speed);
            hashCode.Add(this.Move);
            hashCode.Add(this.Penalty);
            // A null flag and false add the same value (0) to the hash, yet Equals tells them
            // apart. Such records can share a bucket but never match.
            hashCode.Add(this.IsDiscarded);
            hashCode.Add(this.Arrive);
            hashCode.Add(this.IsChecked);
            hashCode.Add(this.ParticipantId);
            return hashCode.ToHashCode();
        }

        /**
         * <summary>Check if the other object is the same as this instance.</summary>
         * <return><c>true</c> if the other object is the same as this instance.</return>
         */
        public bool Equals(BaseExtension other)
        {
            if (other is null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Key strings and Value use instance Equals and must be non-null. The optional members
            // go through object.Equals, so two nulls match and a null bool? matches only another
            // null.
            return
                this.Type.Equals(other.Type) &&
               this.Code.Equals(other.Code) &&
               this.Pos.Equals(other.Pos) &&
               this.Unit.Equals(other.Unit) &&
               this.Value.Equals(other.Value) &&
               object.Equals(this.Value2, other.Value2) &&
               object.Equals(this.IRM, other.IRM) &&
               object.Equals(this.Rank, other.Rank) &&
               object.Equals(this.Difference, other.Difference) &&
               object.Equals(this.Speed, other.Speed) &&
               object.Equals(this.Move, other.Move) &&
               object.Equals(this.Penalty, other.Penalty) &&
               object.Equals(this.IsDiscarded, other.IsDiscarded) &&
               object.Equals(this.Arrive, other.Arrive) &&
               object.Equals(this.IsChecked, other.IsChecked) &&
               object.Equals(this.ParticipantId, other.ParticipantId);
        }

        /// <summary>
        /// Objects of other types, and null, compare unequal.
        /// </summary>
        public override bool Equals(object obj)
            => this.Equals(obj as BaseExtension);

        public override string ToString()
            => BaseExtensionSupport.Instance.ToString(this);

    }

} // namespace DradeZa.Feed.ServiceContract

/******************* End of file *******************/
