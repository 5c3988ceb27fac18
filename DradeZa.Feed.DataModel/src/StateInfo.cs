/*
 * Carries only an StfTime and a QuamemexTimeCode, with the same construction, copying, equality
 * and hashing pattern as the other transport types here. It has no key member.
 */
using Omg.Types;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    public class StateInfo : IDataTransportType, ICloneable, IEquatable<StateInfo>
    {
        public StfTime StfTime { get; set; }
        
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Makes new time objects, so neither property is null on a default instance.
        /// </summary>
        public StateInfo()
        {
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// Stores both references as passed, sharing them with the caller.
        /// </summary>
        public StateInfo(
            StfTime StfTime,
            QuamemexTimeCode TimeCode)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
        }

        /// <summary>
        /// A null source returns early and leaves both properties null. Otherwise each is rebuilt
        /// from the source's value.
        /// </summary>
        public StateInfo(StateInfo other)
        {
            if (other == null)
                return;

            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
        }

        public Object Clone()
        {
            return new StateInfo(this);
        }
        
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise both time values must be
        /// equal according to their own Equals.
        /// </summary>
        public bool Equals(StateInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!StfTime.Equals(other.StfTime))
                return false;
            if (!TimeCode.Equals(other.TimeCode))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as StateInfo);
        }

        public override string ToString()
        { 
            // The text form comes from the StateInfoSupport singleton.
            return StateInfoSupport .Instance. ToString(this);
        }
    }

}
