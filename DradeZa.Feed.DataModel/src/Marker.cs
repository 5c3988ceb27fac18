/*
 * Describes a keyed marker stamped with an StfTime and a QuamemexTimeCode, identified by its Type,
 * Code and Value, with an optional Description. MarkerKeyFilter copies only the three key fields,
 * while equality and hashing use all six properties. Clone goes through the copy constructor,
 * which rebuilds the two time objects instead of sharing them.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    [RealTime]
    public class Marker
        : IDataTransportType
        , IEquatable<Marker>
        , ICloneable
    {
        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
		public MarkerTypeKind Type { get; set; }

        [Key]
		public MarkerCodeKind Code { get; set; }

        [Key]
        [Bound(128)]
		public string Value { get; set; } = string.Empty;

        /// <summary>
        /// Has no initializer, so Description is null unless it is set; the other strings start
        /// empty.
        /// </summary>
        [Optional][Bound(256)]
		public string Description { get; set; }

        public Marker()
        {
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // Type and Code are set to UNDEFINED explicitly rather than left at their enums'
            // default value.
            this.Type = MarkerTypeKind.UNDEFINED;
            this.Code = MarkerCodeKind.UNDEFINED;
        }

        public Marker(StfTime StfTime, QuamemexTimeCode TimeCode, MarkerTypeKind Type, MarkerCodeKind Code, string Value, string Description)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.Type = Type;
            this.Code = Code;
            this.Value = Value;
            this.Description = Description;
        }

        
        // copy constructor
        public Marker(Marker other)
        {
            // On null, only the Value initializer has run: StfTime, TimeCode and Description stay
            // null. Type and Code take their enums' default, not the UNDEFINED that the
            // parameterless constructor sets.
            if (other == null)
            {
                return;
            }
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.Type = other.Type;
            this.Code = other.Code;
            this.Value = other.Value;
            this.Description = other.Description;
        }

        // clone method
        public Object Clone() {
            return new Marker(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.Type);
            hash.Add(this.Code);
            hash.Add(this.Value);
            hash.Add(this.Description);
            return hash.ToHashCode();
        }

        public bool Equals(Marker other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // Description goes through static object.Equals, so null against null compares equal
            // and null against "x" compares unequal without throwing. Value and the time objects
            // are called directly and must be non-null here.
            return this.StfTime.Equals(other.StfTime)
                && this.TimeCode.Equals(other.TimeCode)
                && this.Type.Equals(other.Type)
                && this.Code.Equals(other.Code)
                && this.Value.Equals(other.Value)
                && Equals(this.Description, other.Description);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as Marker);
        } // Equals


        public override String ToString()
        {
            return MarkerSupport.Instance.ToString(this);
        } // ToString

    } // Marker

} // DradeZa.Feed.DataModel
