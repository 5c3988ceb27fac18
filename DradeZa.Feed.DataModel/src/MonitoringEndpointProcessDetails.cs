/*
 * Reports one participant's process: its id and name, CPU and memory usage, and the name and
 * version of the entry assembly, stamped with an StfTime and a QuamemexTimeCode. ParticipantId is
 * the only key. MonitoringEndpointProcessDetailsKeyFilter carries only that field, so a
 * filter-built sample has empty strings, zero usage and fresh time objects. Equality and hashing
 * walk all nine properties in the same order.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    [RealTime]
    public class MonitoringEndpointProcessDetails
        : IDataTransportType
        , IEquatable<MonitoringEndpointProcessDetails>
        , ICloneable
    {
        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// The process id is kept as text with a bound of 64 rather than as a number, so its format
        /// is whatever the sender wrote.
        /// </summary>
        [Bound(64)]
		public string ProcessId { get; set; } = string.Empty;

        [Bound(255)]
		public string ProcessName { get; set; } = string.Empty;

		/// <summary>
		/// CpuUsage and MemoryUsage are plain floats with no range check; any value, negative or
		/// NaN, is stored.
		/// </summary>
		public float CpuUsage { get; set; }

		public float MemoryUsage { get; set; }

        [Bound(255)]
		public string EntryAssemblyName { get; set; } = string.Empty;

        /// <summary>
        /// The version string has the smallest bound here, 32, compared with 255 for the assembly
        /// name.
        /// </summary>
        [Bound(32)]
		public string EntryAssemblyVersion { get; set; } = string.Empty;

        public MonitoringEndpointProcessDetails()
        {
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
        }

        public MonitoringEndpointProcessDetails(StfTime StfTime, QuamemexTimeCode TimeCode, string ParticipantId, string ProcessId, string ProcessName, float CpuUsage, float MemoryUsage, string EntryAssemblyName, string EntryAssemblyVersion)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.ProcessId = ProcessId;
            this.ProcessName = ProcessName;
            this.CpuUsage = CpuUsage;
            this.MemoryUsage = MemoryUsage;
            this.EntryAssemblyName = EntryAssemblyName;
            this.EntryAssemblyVersion = EntryAssemblyVersion;
        }

        
        // copy constructor
        public MonitoringEndpointProcessDetails(MonitoringEndpointProcessDetails other)
        {
            // A null source leaves StfTime and TimeCode null; the strings keep their empty
            // initializers and the floats are zero.
            if (other == null)
            {
                return;
            }
            // New time objects are built from the source's values instead of assigning the
            // source's objects, so the copy does not hold the source's StfTime and TimeCode.
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.ParticipantId = other.ParticipantId;
            this.ProcessId = other.ProcessId;
            this.ProcessName = other.ProcessName;
            this.CpuUsage = other.CpuUsage;
            this.MemoryUsage = other.MemoryUsage;
            this.EntryAssemblyName = other.EntryAssemblyName;
            this.EntryAssemblyVersion = other.EntryAssemblyVersion;
        }

        // clone method
        public Object Clone() {
            return new MonitoringEndpointProcessDetails(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.ParticipantId);
            hash.Add(this.ProcessId);
            hash.Add(this.ProcessName);
            hash.Add(CpuUsage);
            hash.Add(MemoryUsage);
            hash.Add(this.EntryAssemblyName);
            hash.Add(this.EntryAssemblyVersion);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringEndpointProcessDetails other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // float.Equals counts NaN as equal to NaN, so a CpuUsage of NaN on both samples still
            // matches. There is no tolerance, so 0.5f and 0.50001f do not match.
            return this.StfTime.Equals(other.StfTime)
                && TimeCode.Equals(other.TimeCode)
                && ParticipantId.Equals(other.ParticipantId)
                && ProcessId.Equals(other.ProcessId)
                && ProcessName.Equals(other.ProcessName)
                && CpuUsage.Equals(other.CpuUsage)
                && MemoryUsage.Equals(other.MemoryUsage)
                && EntryAssemblyName.Equals(other.EntryAssemblyName)
                && EntryAssemblyVersion.Equals(other.EntryAssemblyVersion);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as MonitoringEndpointProcessDetails);
        } // Equals


        public override String ToString()
        {
            return MonitoringEndpointProcessDetailsSupport.Instance.ToString(this);
        } // ToString

    } // MonitoringEndpointProcessDetails

} // DradeZa.Feed.DataModel
