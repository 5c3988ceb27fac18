using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// A name split into first name, initial of the first name (both optional) and last name.
    /// Written from the members that BaseSplittedNamePlugin describes and BaseSplittedNameUnmanaged reads and writes.
    /// </summary>
    public class BaseSplittedName : IDataTransportType, System.ICloneable, System.IEquatable<BaseSplittedName>
    {
        [Bound(30)]
        [Optional]
        public string FirstName { get; set; }

        [Bound(30)]
        [Optional]
        public string InitialFirstName { get; set; }

        [Bound(30)]
        public string LastName { get; set; } = string.Empty;

        public BaseSplittedName()
        {
        }

        public BaseSplittedName(
            string FirstName,
            string InitialFirstName,
            string LastName)
        {
            this.FirstName = FirstName;
            this.InitialFirstName = InitialFirstName;
            this.LastName = LastName;
        }

        public BaseSplittedName(BaseSplittedName other)
        {
            if (other is null)
            {
                return;
            }

            FirstName = other.FirstName;
            InitialFirstName = other.InitialFirstName;
            LastName = other.LastName;
        }

        public object Clone()
        {
            return new BaseSplittedName(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(FirstName);
            hashCode.Add(InitialFirstName);
            hashCode.Add(LastName);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseSplittedName other)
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
                && object.Equals(InitialFirstName, other.InitialFirstName)
                && LastName.Equals(other.LastName);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseSplittedName);
        }

        public override string ToString()
        {
            return BaseSplittedNameSupport.Instance.ToString(this);
        }
    }
}
