/*
 * Holds a home and an away score as short strings, both required and empty by default. Clone
 * copies through the copy constructor, and Equals and GetHashCode both use the two values.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseScore
    /// </summary>
    public class BaseScore : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseScore>
    {
        /// <summary>
        /// BaseScore
        /// </summary>
        public BaseScore()
        {
        }
        /// <summary>
        /// Scores are stored as text and are not parsed, so "03" and "3" remain different values.
        /// </summary>
        public BaseScore(System.String Home,System.String Away)
        {
            this.Home = Home;
            this.Away = Away;
        }

        public BaseScore(DradeZa.Feed.ServiceContract.BaseScore other)
        {
            // A null source gives a score with both sides empty.
            if (other == null) return;
            this.Home = other.Home;
            this.Away = other.Away;
        }

        public object Clone()
        {
            return new DradeZa.Feed.ServiceContract.BaseScore(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(Home);
            hashCode.Add(Away);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseScore other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both sides must match ordinally, so a home and away of "2" and "1" is not equal to
            // "1" and "2".
            return Home.Equals(other.Home) &&
                Away.Equals(other.Away);
        }

        public override bool Equals(object obj)
        {
            // Any object of another type compares unequal through the as cast.
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseScore);
        }

        /// <summary>
        /// property Home
        /// </summary>
        [Bound(10)]
        public System.String Home { get; set;} = string.Empty;

        /// <summary>
        /// property Away
        /// </summary>
        [Bound(10)]
        public System.String Away { get; set;} = string.Empty;

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseScoreSupport.Instance.ToString(this);
        }
    }
}
