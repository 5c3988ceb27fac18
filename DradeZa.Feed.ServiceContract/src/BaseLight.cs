using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// A light keyed by Color, on or off, with an optional counter.
    /// Written from the members that BaseLightPlugin describes and BaseLightUnmanaged reads and writes.
    /// </summary>
    public class BaseLight : IDataTransportType, System.ICloneable, System.IEquatable<BaseLight>
    {
        [Key]
        [Bound(20)]
        public string Color { get; set; } = string.Empty;

        [Bound(5)]
        [Optional]
        public string Counter { get; set; }

        public bool IsOn { get; set; }

        public BaseLight()
        {
        }

        public BaseLight(
            string Color,
            string Counter,
            bool IsOn)
        {
            this.Color = Color;
            this.Counter = Counter;
            this.IsOn = IsOn;
        }

        public BaseLight(BaseLight other)
        {
            if (other is null)
            {
                return;
            }

            Color = other.Color;
            Counter = other.Counter;
            IsOn = other.IsOn;
        }

        public object Clone()
        {
            return new BaseLight(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Color);
            hashCode.Add(Counter);
            hashCode.Add(IsOn);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseLight other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Color.Equals(other.Color)
                && object.Equals(Counter, other.Counter)
                && IsOn.Equals(other.IsOn);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseLight);
        }

        public override string ToString()
        {
            return BaseLightSupport.Instance.ToString(this);
        }
    }
}
