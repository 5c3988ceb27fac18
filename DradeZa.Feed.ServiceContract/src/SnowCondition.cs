/*
 * Records one snow condition as an id and a description, with the Source, StfTime and TimeCode
 * header values. The copy constructor, used by Clone, rebuilds the header values, and Equals and
 * GetHashCode cover all five properties, so a change to the description alone makes two conditions
 * unequal.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Types;

    [StateInfo]
    public class SnowCondition : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<SnowCondition>
    {
        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Unique identifier of the Snow Condition.
        /// </summary>
        [Key]
        [Bound(20)]
        public string SnowIceConditionId { get; set; } = string.Empty;

        /// <summary>
        /// Description of Snow Condition.
        /// </summary>
        [Bound(80)]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Creates the header objects needed by Equals; both strings start empty.
        /// </summary>
        public SnowCondition()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();

        }

        /// <summary>
        /// Keeps each argument as given, so null strings passed here stay null and a later Equals
        /// on this instance would call Equals on a null string.
        /// </summary>
        public SnowCondition(
            BaseSource Source,
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string SnowIceConditionId,
            string Description)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.SnowIceConditionId = SnowIceConditionId;
            this.Description = Description;
        }

        public SnowCondition(SnowCondition other)
        {
            // A null source leaves the header values null and both strings empty.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.SnowIceConditionId = other.SnowIceConditionId;
            this.Description = other.Description;
        }

        public object Clone()
        {
            // Copies through the copy constructor, so the clone gets its own header objects and
            // shares only the immutable strings.
            return new SnowCondition(this);
        }

        public override int GetHashCode()
        {
            // Matches the properties used by Equals; null members add 0 through the default
            // comparer.
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Source);
            hashCode.Add(this.StfTime);
            hashCode.Add(this.TimeCode);
            hashCode.Add(this.SnowIceConditionId);
            hashCode.Add(this.Description);

            return hashCode.ToHashCode();
        }

        public bool Equals(SnowCondition other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The description takes part as well, compared ordinally, so "Icy" and "icy" make two
            // conditions unequal.
            return
                this.Source.Equals(other.Source)
            &&
                this.StfTime.Equals(other.StfTime)
            &&
                this.TimeCode.Equals(other.TimeCode)
            &&
                this.SnowIceConditionId.Equals(other.SnowIceConditionId)
            &&
                this.Description.Equals(other.Description);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SnowCondition);
        }

        public override string ToString()
        {
            return SnowConditionSupport.Instance.ToString(this);
        }
    }

}
