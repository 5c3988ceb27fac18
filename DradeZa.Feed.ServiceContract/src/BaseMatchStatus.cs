/*
 * Carries the running figures of one match as a flat value object: three time strings and three
 * counts, with a copy constructor, a hash and value equality. With only strings and integers as
 * members, the copy constructor yields a fully independent copy. Equals and GetHashCode both use
 * all six members in the same order.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Running figures of a match: time played, time without score, lead changes and ties, attendance.
    /// Written from the members that BaseMatchStatusPlugin describes and BaseMatchStatusUnmanaged reads and writes.
    /// </summary>
    public class BaseMatchStatus : IDataTransportType, System.ICloneable, System.IEquatable<BaseMatchStatus>
    {
        /// <summary>
        /// The time values are strings, not numbers or time spans. They start empty so that Equals
        /// can call Equals on them in a default-built object.
        /// </summary>
        [Bound(12)]
        public string TimePlayed { get; set; } = string.Empty;

        [Bound(12)]
        public string TimePlayedMin { get; set; } = string.Empty;

        [Bound(12)]
        public string TimeNoScore { get; set; } = string.Empty;

        /// <summary>
        /// The three counts start at 0 in a default-built object.
        /// </summary>
        public int LeadChange { get; set; }

        public int LeadTied { get; set; }

        public int Attendance { get; set; }

        public BaseMatchStatus()
        {
        }

        public BaseMatchStatus(
            string TimePlayed,
            string TimePlayedMin,
            string TimeNoScore,
            int LeadChange,
            int LeadTied,
            int Attendance)
        {
            // Arguments are stored unchecked, so a negative count or a null time string is kept as
            // given.
            this.TimePlayed = TimePlayed;
            this.TimePlayedMin = TimePlayedMin;
            this.TimeNoScore = TimeNoScore;
            this.LeadChange = LeadChange;
            this.LeadTied = LeadTied;
            this.Attendance = Attendance;
        }

        public BaseMatchStatus(BaseMatchStatus other)
        {
            if (other is null)
            {
                // A null source leaves the time strings empty and the counts at 0.
                return;
            }

            TimePlayed = other.TimePlayed;
            TimePlayedMin = other.TimePlayedMin;
            TimeNoScore = other.TimeNoScore;
            LeadChange = other.LeadChange;
            LeadTied = other.LeadTied;
            Attendance = other.Attendance;
        }

        public object Clone()
        {
            return new BaseMatchStatus(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(TimePlayed);
            hashCode.Add(TimePlayedMin);
            hashCode.Add(TimeNoScore);
            hashCode.Add(LeadChange);
            hashCode.Add(LeadTied);
            hashCode.Add(Attendance);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseMatchStatus other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The times compare as exact strings, so "90:00" and "90:0" differ even where they
            // read the same. The counts compare as numbers.
            return TimePlayed.Equals(other.TimePlayed)
                && TimePlayedMin.Equals(other.TimePlayedMin)
                && TimeNoScore.Equals(other.TimeNoScore)
                && LeadChange.Equals(other.LeadChange)
                && LeadTied.Equals(other.LeadTied)
                && Attendance.Equals(other.Attendance);
        }

        public override bool Equals(object obj)
        {
            // Any argument that is not a BaseMatchStatus turns into null through as and so
            // compares unequal.
            return Equals(obj as BaseMatchStatus);
        }

        public override string ToString()
        {
            return BaseMatchStatusSupport.Instance.ToString(this);
        }
    }
}
