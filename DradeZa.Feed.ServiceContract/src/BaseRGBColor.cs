/*
 * Holds one named color as three integer channels plus a name, so it can be carried as a data
 * type. Instances are built field by field or copied through the copy constructor, which Clone
 * reuses. Equals and GetHashCode read the same four members, so colors that compare equal also
 * hash alike. Display text is left to the BaseRGBColorSupport singleton.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseRGBColor
    /// </summary>
    public class BaseRGBColor : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseRGBColor>
    {
        /// <summary>
        /// BaseRGBColor
        /// </summary>
        public BaseRGBColor()
        {
        }
        /// <summary>
        /// The arguments are stored as given with no range check, so a channel value outside 0 to
        /// 255 is kept unchanged.
        /// </summary>
        public BaseRGBColor(int R,int G,int B,System.String Name)
        {
            this.R = R;
            this.G = G;
            this.B = B;
            this.Name = Name;
        }

        public BaseRGBColor(DradeZa.Feed.ServiceContract.BaseRGBColor other)
        {
            // A null source leaves the defaults in place: all three channels at 0 and Name empty.
            if (other == null) return;
            this.R = other.R;
            this.G = other.G;
            this.B = other.B;
            this.Name = other.Name;
        }

        public object Clone()
        {
            // The copy is a separate object with the same field values; every member is an int or
            // an immutable string, so changing the copy never changes this instance.
            return new DradeZa.Feed.ServiceContract.BaseRGBColor(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(R);
            hashCode.Add(G);
            hashCode.Add(B);
            hashCode.Add(Name);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseRGBColor other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Channels must match exactly and Name is compared ordinally, so (255, 0, 0, "Red")
            // and (255, 0, 0, "red") are not equal.
            return R.Equals(other.R) &&
                G.Equals(other.G) &&
                B.Equals(other.B) &&
                Name.Equals(other.Name);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a BaseRGBColor becomes null under the as cast, so it compares
            // unequal.
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseRGBColor);
        }

        /// <summary>
        /// property R
        /// </summary>
        public System.Int32 R { get; set;}

        /// <summary>
        /// property G
        /// </summary>
        public System.Int32 G { get; set;}

        /// <summary>
        /// property B
        /// </summary>
        public System.Int32 B { get; set;}

        /// <summary>
        /// property Name
        /// </summary>
        [Bound(40)]
        public System.String Name { get; set;} = string.Empty;

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseRGBColorSupport.Instance.ToString(this);
        }
    }
}
