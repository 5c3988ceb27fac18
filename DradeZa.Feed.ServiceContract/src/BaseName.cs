using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// A person's name: last name required, first name optional.
    /// Written from the members that BaseNamePlugin describes and BaseNameUnmanaged reads and writes.
    /// </summary>
    public class BaseName : IDataTransportType, System.ICloneable, System.IEquatable<BaseName>
    {
        [Bound(30)]
        [Optional]
        public string FirstName { get; set; }

        [Bound(30)]
        public string LastName { get; set; } = string.Empty;

        public BaseName()
        {
        }

        public BaseName(
            string FirstName,
            string LastName)
        {
            this.FirstName = FirstName;
            this.LastName = LastName;
        }

        public BaseName(BaseName other)
        {
            if (other is null)
            {
                return;
            }

            FirstName = other.FirstName;
            LastName = other.LastName;
        }

        public object Clone()
        {
            return new BaseName(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(FirstName);
            hashCode.Add(LastName);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseName other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return object.Equals(FirstName, other.FirstName)
                && LastName.Equals(other.LastName);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseName);
        }

        public override string ToString()
        {
            return BaseNameSupport.Instance.ToString(this);
        }
    }
}
