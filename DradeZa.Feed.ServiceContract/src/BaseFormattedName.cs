using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// A name in three lengths: Name is required (up to 160 characters), the short (80) and long (160) forms are optional.
    /// Written from the members that BaseFormattedNamePlugin describes and BaseFormattedNameUnmanaged reads and writes.
    /// </summary>
    public class BaseFormattedName : IDataTransportType, System.ICloneable, System.IEquatable<BaseFormattedName>
    {
        [Bound(80)]
        [Optional]
        public string ShortName { get; set; }

        [Bound(160)]
        public string Name { get; set; } = string.Empty;

        [Bound(160)]
        [Optional]
        public string LongName { get; set; }

        public BaseFormattedName()
        {
        }

        public BaseFormattedName(
            string ShortName,
            string Name,
            string LongName)
        {
            this.ShortName = ShortName;
            this.Name = Name;
            this.LongName = LongName;
        }

        public BaseFormattedName(BaseFormattedName other)
        {
            if (other is null)
            {
                return;
            }

            ShortName = other.ShortName;
            Name = other.Name;
            LongName = other.LongName;
        }

        public object Clone()
        {
            return new BaseFormattedName(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(ShortName);
            hashCode.Add(Name);
            hashCode.Add(LongName);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseFormattedName other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return object.Equals(ShortName, other.ShortName)
                && Name.Equals(other.Name)
                && object.Equals(LongName, other.LongName);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseFormattedName);
        }

        public override string ToString()
        {
            return BaseFormattedNameSupport.Instance.ToString(this);
        }
    }
}
