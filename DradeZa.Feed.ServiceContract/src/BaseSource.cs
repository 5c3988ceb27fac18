using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// The data source: keyed by Id, with discipline and venue codes of up to 5 characters.
    /// Written from the members that BaseSourcePlugin describes and BaseSourceUnmanaged reads and writes.
    /// </summary>
    public class BaseSource : IDataTransportType, System.ICloneable, System.IEquatable<BaseSource>
    {
        [Key]
        public int Id { get; set; }

        [Bound(5)]
        public string DisciplineCode { get; set; } = string.Empty;

        [Bound(5)]
        public string VenueCode { get; set; } = string.Empty;

        public BaseSource()
        {
        }

        public BaseSource(
            int Id,
            string DisciplineCode,
            string VenueCode)
        {
            this.Id = Id;
            this.DisciplineCode = DisciplineCode;
            this.VenueCode = VenueCode;
        }

        public BaseSource(BaseSource other)
        {
            if (other is null)
            {
                return;
            }

            Id = other.Id;
            DisciplineCode = other.DisciplineCode;
            VenueCode = other.VenueCode;
        }

        public object Clone()
        {
            return new BaseSource(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Id);
            hashCode.Add(DisciplineCode);
            hashCode.Add(VenueCode);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseSource other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Id.Equals(other.Id)
                && DisciplineCode.Equals(other.DisciplineCode)
                && VenueCode.Equals(other.VenueCode);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseSource);
        }

        public override string ToString()
        {
            return BaseSourceSupport.Instance.ToString(this);
        }
    }
}
