using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// A position given as X and Y (Z and a description optional), as text of up to 10 characters each.
    /// Written from the members that BaseLocationPlugin describes and BaseLocationUnmanaged reads and writes.
    /// </summary>
    public class BaseLocation : IDataTransportType, System.ICloneable, System.IEquatable<BaseLocation>
    {
        [Bound(10)]
        public string X { get; set; } = string.Empty;

        [Bound(10)]
        public string Y { get; set; } = string.Empty;

        [Bound(10)]
        [Optional]
        public string Z { get; set; }

        [Bound(20)]
        [Optional]
        public string Description { get; set; }

        public BaseLocation()
        {
        }

        public BaseLocation(
            string X,
            string Y,
            string Z,
            string Description)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            this.Description = Description;
        }

        public BaseLocation(BaseLocation other)
        {
            if (other is null)
            {
                return;
            }

            X = other.X;
            Y = other.Y;
            Z = other.Z;
            Description = other.Description;
        }

        public object Clone()
        {
            return new BaseLocation(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(X);
            hashCode.Add(Y);
            hashCode.Add(Z);
            hashCode.Add(Description);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseLocation other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return X.Equals(other.X)
                && Y.Equals(other.Y)
                && object.Equals(Z, other.Z)
                && object.Equals(Description, other.Description);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseLocation);
        }

        public override string ToString()
        {
            return BaseLocationSupport.Instance.ToString(this);
        }
    }
}
