/*
 * Declares RealTimeAttribute, a member-less marker in the global namespace that may be placed only
 * on classes. Also declares the RealTime type, which holds just an StfTime and a QuamemexTimeCode.
 * Marker and the MonitoringEndpoint, bus, environment and process detail classes carry [RealTime]
 * and declare these same two properties first. RealTime follows the other transport types: Clone
 * goes through the copy constructor, and equality and hashing cover both fields.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


[AttributeUsage(AttributeTargets.Class)]
public class RealTimeAttribute : Attribute
{
    public RealTimeAttribute() {}
}


namespace DradeZa.Feed.DataModel {
    public class RealTime
        : IDataTransportType
        , IEquatable<RealTime>
        , ICloneable
    {
        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        public RealTime()
        {
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
        }

        public RealTime(StfTime StfTime, QuamemexTimeCode TimeCode)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
        }

        
        // copy constructor
        public RealTime(RealTime other)
        {
            // A null source leaves both properties null, unlike the parameterless constructor,
            // which creates both objects.
            if (other == null)
            {
                return;
            }
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
        }

        // clone method
        public Object Clone() {
            return new RealTime(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            return hash.ToHashCode();
        }

        public bool Equals(RealTime other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // Both of this instance's properties must be non-null, because Equals is called on
            // them directly.
            return this.StfTime.Equals(other.StfTime)
                && TimeCode.Equals(other.TimeCode);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as RealTime);
        } // Equals


        public override String ToString()
        {
            return RealTimeSupport.Instance.ToString(this);
        } // ToString

    } // RealTime

} // DradeZa.Feed.DataModel
