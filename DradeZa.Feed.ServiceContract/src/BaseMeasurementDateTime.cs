using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// The date and time of a measurement as text (up to 29 characters), which is also its key.
    /// Written from the members that BaseMeasurementDateTimePlugin describes and BaseMeasurementDateTimeUnmanaged reads and writes.
    /// </summary>
    public class BaseMeasurementDateTime : IDataTransportType, System.ICloneable, System.IEquatable<BaseMeasurementDateTime>
    {
        [Key]
        [Bound(29)]
        public string DateTime { get; set; } = string.Empty;

        public BaseMeasurementDateTime()
        {
        }

        public BaseMeasurementDateTime(
            string DateTime)
        {
            this.DateTime = DateTime;
        }

        public BaseMeasurementDateTime(BaseMeasurementDateTime other)
        {
            if (other is null)
            {
                return;
            }

            DateTime = other.DateTime;
        }

        public object Clone()
        {
            return new BaseMeasurementDateTime(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(DateTime);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseMeasurementDateTime other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return DateTime.Equals(other.DateTime);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseMeasurementDateTime);
        }

        public override string ToString()
        {
            return BaseMeasurementDateTimeSupport.Instance.ToString(this);
        }
    }
}
