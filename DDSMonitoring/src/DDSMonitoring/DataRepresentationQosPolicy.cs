/*
 * Holds a bounded sequence of short representation identifiers plus a CompressionSettings_t, with
 * copy, equality and formatting support. Clone builds a new instance through the copy constructor.
 * Equality and hashing both cover the two members, but the sequence enters the hash only through
 * its count.
 */
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class DataRepresentationQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<DataRepresentationQosPolicy>
	{
		[Omg.Types.Bound(4)]
		public Omg.Types.ISequence<short> value { get; }

		public CompressionSettings_t compression_settings { get; set; }

		public DataRepresentationQosPolicy() {
			this.value = new Renlarex.Types.Sequence<short>();
			this.compression_settings = new CompressionSettings_t();
		}

		public DataRepresentationQosPolicy(Omg.Types.ISequence<short> value, CompressionSettings_t compression_settings) {
			// The sequence is stored by reference; it is not copied.
			this.value = value;
			this.compression_settings = compression_settings;
		}

		public DataRepresentationQosPolicy(DataRepresentationQosPolicy other) {
			if (other == null) {
				return;
			}
			this.value = new Renlarex.Types.Sequence<short>(other.value);
			this.compression_settings = new CompressionSettings_t(other.compression_settings);
		}

		public object Clone() {
			return new DataRepresentationQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            // Equal sequences always have equal counts, so hashing the count keeps equal objects
            // on equal hashes, e.g. {1,2} and {2,1} both contribute 2.
            hashCode.Add(value.Count());
            hashCode.Add(compression_settings);
            return hashCode.ToHashCode();
		}

		public bool Equals(DataRepresentationQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.value.SequenceEqual(other.value) && 
				this.compression_settings.Equals(other.compression_settings) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			return this.Equals(obj as DataRepresentationQosPolicy);
		}

		public override string ToString()
		{
			return DataRepresentationQosPolicySupport.Instance.ToString(this);
		}
	}
}
