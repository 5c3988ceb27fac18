/*
 * Carries a running time as text, with an optional real time, reference intermediate and gap time.
 * Time is required and starts empty, while the other three are nullable strings. Clone uses the
 * copy constructor, Equals and GetHashCode cover all four members, and the BaseRunningTimeSupport
 * singleton supplies the text form.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseRunningTime
    /// </summary>
    public class BaseRunningTime : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseRunningTime>
    {
        /// <summary>
        /// BaseRunningTime
        /// </summary>
        public BaseRunningTime()
        {
        }
        /// <summary>
        /// The optional values may be passed as null; nothing is parsed or checked, so the times
        /// stay as the text given.
        /// </summary>
        public BaseRunningTime(System.String Time,System.String RealTime,System.String ReferenceIntermediate,System.String GapTime)
        {
            this.Time = Time;
            this.RealTime = RealTime;
            this.ReferenceIntermediate = ReferenceIntermediate;
            this.GapTime = GapTime;
        }

        public BaseRunningTime(DradeZa.Feed.ServiceContract.BaseRunningTime other)
        {
            // A null source leaves Time empty and the three optional strings null.
            if (other == null) return;
            this.Time = other.Time;
            this.RealTime = other.RealTime;
            this.ReferenceIntermediate = other.ReferenceIntermediate;
            this.GapTime = other.GapTime;
        }

        /// <summary>
        /// All members are immutable strings, so a field-by-field copy is fully independent of this
        /// instance.
        /// </summary>
        public object Clone()
        {
            return new DradeZa.Feed.ServiceContract.BaseRunningTime(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // Null optional strings hash to a fixed value, consistent with Equals treating two
            // nulls as matching.
            hashCode.Add(Time);
            hashCode.Add(RealTime);
            hashCode.Add(ReferenceIntermediate);
            hashCode.Add(GapTime);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseRunningTime other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Time is compared with an instance call because it is the required field, while the
            // optional ones go through the static Equals so that null matches only null. "1:02.5"
            // and "1:02.50" differ, because the comparison is ordinal on the text.
            return Time.Equals(other.Time) &&
                Equals(RealTime, other.RealTime) &&
                Equals(ReferenceIntermediate, other.ReferenceIntermediate) &&
                Equals(GapTime, other.GapTime);
        }

        /// <summary>
        /// A non-BaseRunningTime argument becomes null and yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseRunningTime);
        }

        /// <summary>
        /// property Time
        /// </summary>
        [Bound(12)]
        public System.String Time { get; set;} = string.Empty;

        /// <summary>
        /// property RealTime
        /// </summary>
        [Optional]
        [Bound(12)]
        public System.String RealTime { get; set;}

        /// <summary>
        /// property ReferenceIntermediate
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String ReferenceIntermediate { get; set;}

        /// <summary>
        /// property GapTime
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String GapTime { get; set;}

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseRunningTimeSupport.Instance.ToString(this);
        }
    }
}
