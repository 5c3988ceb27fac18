/*
 * Holds a name, a full name and a version as a value object for the message bus. Two instances are
 * equal, and hash alike, when all three strings match ordinally. Clone goes through the copy
 * constructor, and ToString hands formatting to the shared DataContractConfigurationSupport
 * instance.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    public class DataContractConfiguration
        : IDataTransportType
        , IEquatable<DataContractConfiguration>
        , ICloneable
    {
        /// <summary>
        /// The 255 is carried only as attribute metadata; the auto-property setter accepts text of
        /// any length, and null as well.
        /// </summary>
        [Bound(255)]
		public string Name { get; set; } = string.Empty;

        [Bound(255)]
		public string FullName { get; set; } = string.Empty;

        [Bound(64)]
		public string Version { get; set; } = string.Empty;

        public DataContractConfiguration()
        {
        }

        public DataContractConfiguration(string Name, string FullName, string Version)
        {
            this.Name = Name;
            this.FullName = FullName;
            this.Version = Version;
        }

        
        // copy constructor
        public DataContractConfiguration(DataContractConfiguration other)
        {
            // A null source is tolerated: the copy keeps the initializer values, so all three
            // strings are empty.
            if (other == null)
            {
                return;
            }
            this.Name = other.Name;
            this.FullName = other.FullName;
            this.Version = other.Version;
        }

        // clone method
        public Object Clone() {
            return new DataContractConfiguration(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.Name);
            hash.Add(this.FullName);
            hash.Add(this.Version);
            return hash.ToHashCode();
        }

        public bool Equals(DataContractConfiguration other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // Assumes this instance's strings are non-null, because Equals is called on each of
            // them. A null field on the other side simply compares unequal.
            return Name.Equals(other.Name)
                && FullName.Equals(other.FullName)
                && Version.Equals(other.Version);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as DataContractConfiguration);
        } // Equals


        public override String ToString()
        {
            return DataContractConfigurationSupport.Instance.ToString(this);
        } // ToString

    } // DataContractConfiguration

} // DradeZa.Feed.DataModel
