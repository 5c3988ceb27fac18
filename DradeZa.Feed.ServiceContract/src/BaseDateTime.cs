using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.ServiceContract
{

    /// <summary>
    /// A date-time carried as a string of at most 29 characters, plus four flags for the date and
    /// time parts. No member is a key.
    /// </summary>
    public class BaseDateTime :
        IDataTransportType,
        System.ICloneable /* optional - if you want to be able to make copies, recommended */,
        System.IEquatable<BaseDateTime> /* optional - if you want equality, recommended */

    {

        /// <summary>
        /// Leaves DateTime empty and every flag false. BaseCupInfo builds one of these so that its
        /// timestamp is never null by default.
        /// </summary>
        public BaseDateTime()
        {
        }

        // Properties:

        [Omg.Types.Bound(29)]
        public string DateTime { get; set; } = string.Empty;

        public bool IsDateHidden { get; set; }

        public bool IsTimeHidden { get; set; }

        public bool IsDateEstimated { get; set; }

        public bool IsTimeEstimated { get; set; }

        #region Constructors

        /**
         * <summary>Create a BaseDateTime from parameters.</summary>
         * <param name="DateTime">The initial value. </param>
         * <param name="IsDateHidden">The initial value. </param>
         * <param name="IsTimeHidden">The initial value. </param>
         * <param name="IsDateEstimated">The initial value. </param>
         * <param name="IsTimeEstimated">The initial value. </param>
         */
        public BaseDateTime(
            string DateTime,
            bool IsDateHidden,
            bool IsTimeHidden,
            bool IsDateEstimated,
            bool IsTimeEstimated)
        {

            this.DateTime = DateTime;
            this.IsDateHidden = IsDateHidden;
            this.IsTimeHidden = IsTimeHidden;
            this.IsDateEstimated = IsDateEstimated;
            this.IsTimeEstimated = IsTimeEstimated;
        }

        /**
         * <summary>Create a BaseDateTime from an existing object.</summary>
         */
        public BaseDateTime(BaseDateTime other)
        {
            // Returning on null leaves the same state as the parameterless constructor: empty
            // DateTime and all flags false.
            if (other is null)
            {
                return;
            }

            this.DateTime = other.DateTime;
            this.IsDateHidden = other.IsDateHidden;
            this.IsTimeHidden = other.IsTimeHidden;
            this.IsDateEstimated = other.IsDateEstimated;
            this.IsTimeEstimated = other.IsTimeEstimated;
        }

        /**
         * <summary>Create a copy of a BaseDateTime.</summary>
         */
        public object Clone()
        {
            return new BaseDateTime(this);
        }

        #endregion

        // -- Hashing & Equals: --------------------------------------------

        /**
         * <summary>Returns a hashcode for this instance.</summary>
         * <return>hashcode for this instance.</return>
         */
        public override int GetHashCode()
        {
            // Every field takes part in both the hash and equality, so changing any flag changes
            // equality.
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.DateTime);
            hashCode.Add(this.IsDateHidden);
            hashCode.Add(this.IsTimeHidden);
            hashCode.Add(this.IsDateEstimated);
            hashCode.Add(this.IsTimeEstimated);
            return hashCode.ToHashCode();
        }

        /**
         * <summary>Check if the other object is the same as this instance.</summary>
         * <return><c>true</c> if the other object is the same as this instance.</return>
         */
        public bool Equals(BaseDateTime other)
        {
            if (other is null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // DateTime is compared ordinally and must not be null. Text that differs only in case
            // or layout counts as different.
            return
                this.DateTime.Equals(other.DateTime) &&
               this.IsDateHidden.Equals(other.IsDateHidden) &&
               this.IsTimeHidden.Equals(other.IsTimeHidden) &&
               this.IsDateEstimated.Equals(other.IsDateEstimated) &&
               this.IsTimeEstimated.Equals(other.IsTimeEstimated);
        }

        /// <summary>
        /// Objects that are not a BaseDateTime, and null, compare unequal.
        /// </summary>
        public override bool Equals(object obj)
            => this.Equals(obj as BaseDateTime);

        public override string ToString()
            => BaseDateTimeSupport.Instance.ToString(this);

    }

} // namespace DradeZa.Feed.ServiceContract

/******************* End of file *******************/
