/*
 * Holds the metadata of one sample in nineteen settable properties: three uint state values, five
 * int counts and ranks, a validity flag, and ten nested values for timestamps, handles, sequence
 * numbers and GUIDs. The default constructor creates only the ten nested values, the member-wise
 * constructor assigns its arguments unchanged, and the copy constructor copies the plain fields by
 * assignment and rebuilds the nested ones. Clone uses the copy constructor. Equals and GetHashCode
 * both walk all nineteen properties in declaration order, and Equals does it through nested ifs
 * that act as one chain of conditions.
 */
namespace DDSMonitoring {
	using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
	using System;
	
	/// <summary>
	/// Every property can be set at any time, and any change alters what Equals and GetHashCode
	/// report, so an instance must not be changed while it is a key in a dictionary or set.
	/// </summary>
	public class SampleInfo : IDataTransportType, ICloneable, IEquatable<SampleInfo> {
		/// <summary>
		/// The three state values are kept as raw uint numbers and Equals compares them
		/// numerically, so no meaning is given to their bits anywhere in this class.
		/// </summary>
		public uint sample_state { get; set; }
		public uint view_state { get; set; }
		public uint instance_state { get; set; }
		public Time_t source_timestamp { get; set; }
		public RENLAREXInstanceHandle instance_handle { get; set; }
		public RENLAREXInstanceHandle publication_handle { get; set; }
		/// <summary>
		/// The counts and ranks are signed ints, copied and compared by value.
		/// </summary>
		public int disposed_generation_count { get; set; }
		public int no_writers_generation_count { get; set; }
		public int sample_rank { get; set; }
		public int generation_rank { get; set; }
		public int absolute_generation_rank { get; set; }
		public bool valid_data { get; set; }
		public Time_t reception_timestamp { get; set; }
		public SequenceNumber_t publication_sequence_number { get; set; }
		public SequenceNumber_t reception_sequence_number { get; set; }
		public GUID_t publication_virtual_guid { get; set; }
		public SequenceNumber_t publication_virtual_sequence_number { get; set; }
		public GUID_t original_publication_virtual_guid { get; set; }
		public SequenceNumber_t original_publication_virtual_sequence_number { get; set; }
		
		/// <summary>
		/// Only the ten nested members need building here. The five ints and three uints start at 0
		/// and valid_data starts at false, so a new instance reports no valid data until it is set.
		/// </summary>
		public SampleInfo() {
			source_timestamp = new global::DDSMonitoring.Time_t();
			instance_handle = new global::DDSMonitoring.RENLAREXInstanceHandle();
			publication_handle = new global::DDSMonitoring.RENLAREXInstanceHandle();
			reception_timestamp = new global::DDSMonitoring.Time_t();
			publication_sequence_number = new global::DDSMonitoring.SequenceNumber_t();
			reception_sequence_number = new global::DDSMonitoring.SequenceNumber_t();
			publication_virtual_guid = new global::DDSMonitoring.GUID_t();
			publication_virtual_sequence_number = new global::DDSMonitoring.SequenceNumber_t();
			original_publication_virtual_guid = new global::DDSMonitoring.GUID_t();
			original_publication_virtual_sequence_number = new global::DDSMonitoring.SequenceNumber_t();
		}
		
		/// <summary>
		/// Assigns each argument directly, with no copy constructors and no null checks. There are
		/// two Time_t parameters, two handles, two GUID_t and four SequenceNumber_t, so swapping
		/// same-typed arguments in a positional call still compiles and silently stores values in
		/// the wrong properties.
		/// </summary>
		public SampleInfo(
			uint sample_state,
			uint view_state,
			uint instance_state,
			global::DDSMonitoring.Time_t source_timestamp,
			global::DDSMonitoring.RENLAREXInstanceHandle instance_handle,
			global::DDSMonitoring.RENLAREXInstanceHandle publication_handle,
			int disposed_generation_count,
			int no_writers_generation_count,
			int sample_rank,
			int generation_rank,
			int absolute_generation_rank,
			bool valid_data,
			global::DDSMonitoring.Time_t reception_timestamp,
			global::DDSMonitoring.SequenceNumber_t publication_sequence_number,
			global::DDSMonitoring.SequenceNumber_t reception_sequence_number,
			global::DDSMonitoring.GUID_t publication_virtual_guid,
			global::DDSMonitoring.SequenceNumber_t publication_virtual_sequence_number,
			global::DDSMonitoring.GUID_t original_publication_virtual_guid,
			global::DDSMonitoring.SequenceNumber_t original_publication_virtual_sequence_number) {
			this.sample_state = sample_state;
			this.view_state = view_state;
			this.instance_state = instance_state;
			this.source_timestamp = source_timestamp;
			this.instance_handle = instance_handle;
			this.publication_handle = publication_handle;
			this.disposed_generation_count = disposed_generation_count;
			this.no_writers_generation_count = no_writers_generation_count;
			this.sample_rank = sample_rank;
			this.generation_rank = generation_rank;
			this.absolute_generation_rank = absolute_generation_rank;
			this.valid_data = valid_data;
			this.reception_timestamp = reception_timestamp;
			this.publication_sequence_number = publication_sequence_number;
			this.reception_sequence_number = reception_sequence_number;
			this.publication_virtual_guid = publication_virtual_guid;
			this.publication_virtual_sequence_number = publication_virtual_sequence_number;
			this.original_publication_virtual_guid = original_publication_virtual_guid;
			this.original_publication_virtual_sequence_number = original_publication_virtual_sequence_number;
		}
		
		/// <summary>
		/// Copy constructor behind Clone. A null argument returns at once, so the numbers stay 0,
		/// the flag stays false and the nested members stay unassigned. Otherwise the nine plain
		/// fields are copied by assignment, and each nested member is rebuilt through its type's
		/// constructor that takes an instance of that type.
		/// </summary>
		public SampleInfo(SampleInfo other) {
			if (other == null) {
				return;
			}
			sample_state = other.sample_state;
			view_state = other.view_state;
			instance_state = other.instance_state;
			source_timestamp = new Time_t(other.source_timestamp);
			instance_handle = new RENLAREXInstanceHandle(other.instance_handle);
			publication_handle = new RENLAREXInstanceHandle(other.publication_handle);
			disposed_generation_count = other.disposed_generation_count;
			no_writers_generation_count = other.no_writers_generation_count;
			sample_rank = other.sample_rank;
			generation_rank = other.generation_rank;
			absolute_generation_rank = other.absolute_generation_rank;
			valid_data = other.valid_data;
			reception_timestamp = new Time_t(other.reception_timestamp);
			publication_sequence_number = new SequenceNumber_t(other.publication_sequence_number);
			reception_sequence_number = new SequenceNumber_t(other.reception_sequence_number);
			publication_virtual_guid = new GUID_t(other.publication_virtual_guid);
			publication_virtual_sequence_number = new SequenceNumber_t(other.publication_virtual_sequence_number);
			original_publication_virtual_guid = new GUID_t(other.original_publication_virtual_guid);
			original_publication_virtual_sequence_number = new SequenceNumber_t(other.original_publication_virtual_sequence_number);
		}
		
		#pragma warning disable 1591
		
		/// <summary>
		/// Returns object, so callers cast back to SampleInfo. The new instance comes from the copy
		/// constructor above.
		/// </summary>
		public object Clone() {
			return new SampleInfo(this);
		}
		
		/// <summary>
		/// Feeds all nineteen properties, in the same order as Equals, into System.HashCode. Its
		/// seed is random for each process, so the value is useful only within one run and must not
		/// be stored.
		/// </summary>
		public override int GetHashCode() {
			HashCode hash = new HashCode();
			hash.Add(this.sample_state);
			hash.Add(this.view_state);
			hash.Add(this.instance_state);
			hash.Add(this.source_timestamp);
			hash.Add(this.instance_handle);
			hash.Add(this.publication_handle);
			hash.Add(this.disposed_generation_count);
			hash.Add(this.no_writers_generation_count);
			hash.Add(this.sample_rank);
			hash.Add(this.generation_rank);
			hash.Add(this.absolute_generation_rank);
			hash.Add(this.valid_data);
			hash.Add(this.reception_timestamp);
			hash.Add(this.publication_sequence_number);
			hash.Add(this.reception_sequence_number);
			hash.Add(this.publication_virtual_guid);
			hash.Add(this.publication_virtual_sequence_number);
			hash.Add(this.original_publication_virtual_guid);
			hash.Add(this.original_publication_virtual_sequence_number);
			return hash.ToHashCode();
		}
		
		/// <summary>
		/// The nested ifs work as a single chain of and-conditions. Each level is entered only when
		/// its comparison holds, the innermost expression decides the result, and any earlier
		/// mismatch falls through to the final false. Comparison stops at the first difference. For
		/// example, two instances that differ only in view_state return false after two
		/// comparisons, before any nested member is touched. Because Equals is called on this
		/// instance's nested members, they must not be null.
		/// </summary>
		public bool Equals(SampleInfo other) {
			if (other == null) {
				return false;
			}
			if (ReferenceEquals(this, other)) {
				return true;
			}
			
			if (this.sample_state.Equals(other.sample_state)) {
				if (this.view_state.Equals(other.view_state)) {
					if (this.instance_state.Equals(other.instance_state)
						&& this.source_timestamp.Equals(other.source_timestamp)
						&& this.instance_handle.Equals(other.instance_handle)
						&& this.publication_handle.Equals(other.publication_handle)) {
						if (this.disposed_generation_count.Equals(other.disposed_generation_count)) {
							if (this.no_writers_generation_count.Equals(other.no_writers_generation_count)) {
								if (this.sample_rank.Equals(other.sample_rank)) {
									if (this.generation_rank.Equals(other.generation_rank)) {
										if (this.absolute_generation_rank.Equals(other.absolute_generation_rank)) {
											// Reaching this point means all eight integer fields
											// and the first three nested members matched, so the
											// flag and the remaining seven nested values decide
											// the result.
											return (this.valid_data.Equals(other.valid_data)
												&& this.reception_timestamp.Equals(other.reception_timestamp)
												&& this.publication_sequence_number.Equals(other.publication_sequence_number)
												&& this.reception_sequence_number.Equals(other.reception_sequence_number)
												&& this.publication_virtual_guid.Equals(other.publication_virtual_guid)
												&& this.publication_virtual_sequence_number.Equals(other.publication_virtual_sequence_number)
												&& this.original_publication_virtual_guid.Equals(other.original_publication_virtual_guid)
												&& this.original_publication_virtual_sequence_number.Equals(other.original_publication_virtual_sequence_number));
										}
									}
								}
							}
						}
					}
				}
			}
			// Reached when sample_state, view_state, the grouped state and handle check, or any of
			// the five counts and ranks differ.
			return false;
		}
		
		/// <summary>
		/// A null argument or an object of another type becomes null through the cast, which the
		/// typed overload turns into false.
		/// </summary>
		public override bool Equals(object obj) {
			return Equals(obj as SampleInfo);
		}
		#pragma warning restore 1591
		
		/// <summary>
		/// The format of the text comes from the SampleInfoSupport singleton and is not defined in
		/// this class.
		/// </summary>
		public override string ToString() {
			return SampleInfoSupport.Instance.ToString(this);
		}
	}
	
}
