/*
 * Describes the machine a participant runs on: operating system name and version, user name and
 * host name, stamped with an StfTime and a QuamemexTimeCode. ParticipantId is the only key, and
 * MonitoringEndpointEnvironmentDetailsKeyFilter copies just that field into a fresh sample.
 * Equality and hashing include both time objects, so two reports of the same environment taken at
 * different times are unequal.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    [RealTime]
    public class MonitoringEndpointEnvironmentDetails
        : IDataTransportType
        , IEquatable<MonitoringEndpointEnvironmentDetails>
        , ICloneable
    {
        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// The four descriptive strings share a 255 bound declared through the attribute. The
        /// setters themselves accept longer text, and null.
        /// </summary>
        [Bound(255)]
		public string OsName { get; set; } = string.Empty;

        [Bound(255)]
		public string OsVersion { get; set; } = string.Empty;

        [Bound(255)]
		public string UserName { get; set; } = string.Empty;

        [Bound(255)]
		public string HostName { get; set; } = string.Empty;

        public MonitoringEndpointEnvironmentDetails()
        {
            this.StfTime = new StfTime();
            // The time objects are created here because, unlike the strings, they have no
            // initializer.
            this.TimeCode = new QuamemexTimeCode();
        }

        public MonitoringEndpointEnvironmentDetails(StfTime StfTime, QuamemexTimeCode TimeCode, string ParticipantId, string OsName, string OsVersion, string UserName, string HostName)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.OsName = OsName;
            this.OsVersion = OsVersion;
            this.UserName = UserName;
            this.HostName = HostName;
        }

        
        // copy constructor
        public MonitoringEndpointEnvironmentDetails(MonitoringEndpointEnvironmentDetails other)
        {
            // With a null source the constructor returns at once, leaving the five strings empty
            // and StfTime and TimeCode null.
            if (other == null)
            {
                return;
            }
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.ParticipantId = other.ParticipantId;
            this.OsName = other.OsName;
            this.OsVersion = other.OsVersion;
            this.UserName = other.UserName;
            this.HostName = other.HostName;
        }

        // clone method
        public Object Clone() {
            // Clone yields a MonitoringEndpointEnvironmentDetails typed as object, so callers cast
            // it back.
            return new MonitoringEndpointEnvironmentDetails(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.ParticipantId);
            hash.Add(this.OsName);
            hash.Add(this.OsVersion);
            hash.Add(this.UserName);
            hash.Add(this.HostName);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringEndpointEnvironmentDetails other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // Strings compare ordinally, so HostName "Build01" against "build01" makes the samples
            // unequal. The strings and time objects on this side must be non-null, because Equals
            // is called on each.
            return this.StfTime.Equals(other.StfTime)
                && TimeCode.Equals(other.TimeCode)
                && ParticipantId.Equals(other.ParticipantId)
                && OsName.Equals(other.OsName)
                && OsVersion.Equals(other.OsVersion)
                && UserName.Equals(other.UserName)
                && HostName.Equals(other.HostName);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as MonitoringEndpointEnvironmentDetails);
        } // Equals


        public override String ToString()
        {
            return MonitoringEndpointEnvironmentDetailsSupport.Instance.ToString(this);
        } // ToString

    } // MonitoringEndpointEnvironmentDetails

} // DradeZa.Feed.DataModel
