/*
 * Holds one subscription record: two keys, a topic name and a type name with a declared bound of
 * 255, and sixteen QoS policy members. Its shape follows the publication record, but it adds
 * time_based_filter and lacks durability_service, lifespan and ownership_strength. An Equals call
 * between the two record types therefore returns false, and they are hashed over different
 * members. Default, member-wise and copy constructors fill it, Clone uses the copy constructor,
 * Equals and GetHashCode cover the same twenty members in the same order, and ToString defers to
 * the Support singleton.
 */
namespace DDSMonitoring {
	using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
	using System;
	
	/// <summary>
	/// All twenty properties have public setters, so changing one after the record has been hashed
	/// gives it a different hash code. It must not be changed while it is a key in a hash-based
	/// collection.
	/// </summary>
	public class SubscriptionBuiltinTopicData : IDataTransportType, ICloneable, IEquatable<SubscriptionBuiltinTopicData> {
		public BuiltinTopicKey_t key { get; set; }
		public BuiltinTopicKey_t participant_key { get; set; }
		public DurabilityQosPolicy durability { get; set; }
		public DeadlineQosPolicy deadline { get; set; }
		public LatencyBudgetQosPolicy latency_budget { get; set; }
		public LivelinessQosPolicy liveliness { get; set; }
		public ReliabilityQosPolicy reliability { get; set; }
		public OwnershipQosPolicy ownership { get; set; }
		public DestinationOrderQosPolicy destination_order { get; set; }
		public UserDataQosPolicy user_data { get; set; }
		/// <summary>
		/// time_based_filter is the one member found here but not in the publication record. It
		/// sits between user_data and presentation in every constructor, in the hash and in Equals.
		/// </summary>
		public TimeBasedFilterQosPolicy time_based_filter { get; set; }
		public PresentationQosPolicy presentation { get; set; }
		public PartitionQosPolicy partition { get; set; }
		public TopicDataQosPolicy topic_data { get; set; }
		public GroupDataQosPolicy group_data { get; set; }
		public TypeConsistencyEnforcementQosPolicy type_consistency { get; set; }
		public DataRepresentationQosPolicy data_representation { get; set; }
		public DataTagQosPolicy data_tags { get; set; }
		
		/// <summary>
		/// The bound of 255 is only declared through the attribute, and no code here checks the
		/// length. Starting at an empty string keeps the name non-null even when the copy
		/// constructor returns early.
		/// </summary>
		[Omg.Types.BoundAttribute(255)]		
		public string topic_name { get; set; } = string.Empty;
		
		/// <summary>
		/// Has the same declared bound and empty default as topic_name. Both names are compared
		/// ordinally and case-sensitively in Equals.
		/// </summary>
		[Omg.Types.BoundAttribute(255)]		
		public string type_name { get; set; } = string.Empty;
		
		/// <summary>
		/// Builds a new default instance for each of the eighteen nested members, so a new record
		/// can be compared, hashed and copied at once without running into unset members.
		/// </summary>
		public SubscriptionBuiltinTopicData() {
			key = new global::DDSMonitoring.BuiltinTopicKey_t();
			participant_key = new global::DDSMonitoring.BuiltinTopicKey_t();
			durability = new global::DDSMonitoring.DurabilityQosPolicy();
			deadline = new global::DDSMonitoring.DeadlineQosPolicy();
			latency_budget = new global::DDSMonitoring.LatencyBudgetQosPolicy();
			liveliness = new global::DDSMonitoring.LivelinessQosPolicy();
			reliability = new global::DDSMonitoring.ReliabilityQosPolicy();
			ownership = new global::DDSMonitoring.OwnershipQosPolicy();
			destination_order = new global::DDSMonitoring.DestinationOrderQosPolicy();
			user_data = new global::DDSMonitoring.UserDataQosPolicy();
			time_based_filter = new global::DDSMonitoring.TimeBasedFilterQosPolicy();
			presentation = new global::DDSMonitoring.PresentationQosPolicy();
			partition = new global::DDSMonitoring.PartitionQosPolicy();
			topic_data = new global::DDSMonitoring.TopicDataQosPolicy();
			group_data = new global::DDSMonitoring.GroupDataQosPolicy();
			type_consistency = new global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy();
			data_representation = new global::DDSMonitoring.DataRepresentationQosPolicy();
			data_tags = new global::DDSMonitoring.DataTagQosPolicy();
		}
		
		/// <summary>
		/// Assigns each argument as given, without copying and without null checks. A null name
		/// replaces the empty-string default. The names are third and fourth here, while every
		/// other parameter follows the property order.
		/// </summary>
		public SubscriptionBuiltinTopicData(
			global::DDSMonitoring.BuiltinTopicKey_t key,
			global::DDSMonitoring.BuiltinTopicKey_t participant_key,
			string topic_name,
			string type_name,
			global::DDSMonitoring.DurabilityQosPolicy durability,
			global::DDSMonitoring.DeadlineQosPolicy deadline,
			global::DDSMonitoring.LatencyBudgetQosPolicy latency_budget,
			global::DDSMonitoring.LivelinessQosPolicy liveliness,
			global::DDSMonitoring.ReliabilityQosPolicy reliability,
			global::DDSMonitoring.OwnershipQosPolicy ownership,
			global::DDSMonitoring.DestinationOrderQosPolicy destination_order,
			global::DDSMonitoring.UserDataQosPolicy user_data,
			global::DDSMonitoring.TimeBasedFilterQosPolicy time_based_filter,
			global::DDSMonitoring.PresentationQosPolicy presentation,
			global::DDSMonitoring.PartitionQosPolicy partition,
			global::DDSMonitoring.TopicDataQosPolicy topic_data,
			global::DDSMonitoring.GroupDataQosPolicy group_data,
			global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy type_consistency,
			global::DDSMonitoring.DataRepresentationQosPolicy data_representation,
			global::DDSMonitoring.DataTagQosPolicy data_tags) {
			this.key = key;
			this.participant_key = participant_key;
			this.topic_name = topic_name;
			this.type_name = type_name;
			this.durability = durability;
			this.deadline = deadline;
			this.latency_budget = latency_budget;
			this.liveliness = liveliness;
			this.reliability = reliability;
			this.ownership = ownership;
			this.destination_order = destination_order;
			this.user_data = user_data;
			this.time_based_filter = time_based_filter;
			this.presentation = presentation;
			this.partition = partition;
			this.topic_data = topic_data;
			this.group_data = group_data;
			this.type_consistency = type_consistency;
			this.data_representation = data_representation;
			this.data_tags = data_tags;
		}
		
		/// <summary>
		/// Copy constructor used by Clone. With a null argument it returns before any assignment,
		/// so both names stay empty and the nested members stay unassigned. Otherwise each nested
		/// member is rebuilt through its type's own constructor that takes an instance of that
		/// type, so the copy holds new nested objects.
		/// </summary>
		public SubscriptionBuiltinTopicData(SubscriptionBuiltinTopicData other) {
			if (other == null) {
				return;
			}
			key = new BuiltinTopicKey_t(other.key);
			participant_key = new BuiltinTopicKey_t(other.participant_key);
			// The two names are plain reference assignments, which is enough because .NET strings
			// cannot be changed in place.
			topic_name = other.topic_name;
			type_name = other.type_name;
			durability = new DurabilityQosPolicy(other.durability);
			deadline = new DeadlineQosPolicy(other.deadline);
			latency_budget = new LatencyBudgetQosPolicy(other.latency_budget);
			liveliness = new LivelinessQosPolicy(other.liveliness);
			reliability = new ReliabilityQosPolicy(other.reliability);
			ownership = new OwnershipQosPolicy(other.ownership);
			destination_order = new DestinationOrderQosPolicy(other.destination_order);
			user_data = new UserDataQosPolicy(other.user_data);
			time_based_filter = new TimeBasedFilterQosPolicy(other.time_based_filter);
			presentation = new PresentationQosPolicy(other.presentation);
			partition = new PartitionQosPolicy(other.partition);
			topic_data = new TopicDataQosPolicy(other.topic_data);
			group_data = new GroupDataQosPolicy(other.group_data);
			type_consistency = new TypeConsistencyEnforcementQosPolicy(other.type_consistency);
			data_representation = new DataRepresentationQosPolicy(other.data_representation);
			data_tags = new DataTagQosPolicy(other.data_tags);
		}
		
		#pragma warning disable 1591
		
		/// <summary>
		/// Returns object to satisfy ICloneable, so callers cast the result back. The copy comes
		/// from the copy constructor.
		/// </summary>
		public object Clone() {
			return new SubscriptionBuiltinTopicData(this);
		}
		
		/// <summary>
		/// Adds the same twenty members that Equals compares, in the same order, to
		/// System.HashCode, which accepts null members and uses a random seed for each process.
		/// Values are therefore stable only within one run.
		/// </summary>
		public override int GetHashCode() {
			HashCode hash = new HashCode();
			hash.Add(this.key);
			hash.Add(this.participant_key);
			hash.Add(this.topic_name);
			hash.Add(this.type_name);
			hash.Add(this.durability);
			hash.Add(this.deadline);
			hash.Add(this.latency_budget);
			hash.Add(this.liveliness);
			hash.Add(this.reliability);
			hash.Add(this.ownership);
			hash.Add(this.destination_order);
			hash.Add(this.user_data);
			hash.Add(this.time_based_filter);
			hash.Add(this.presentation);
			hash.Add(this.partition);
			hash.Add(this.topic_data);
			hash.Add(this.group_data);
			hash.Add(this.type_consistency);
			hash.Add(this.data_representation);
			hash.Add(this.data_tags);
			return hash.ToHashCode();
		}
		
		/// <summary>
		/// Null is answered with false and the same reference with true. Then each member of this
		/// record has Equals called on it in declaration order, with the names right after the two
		/// keys, and the chain stops at the first mismatch. This record's own members must
		/// therefore not be null.
		/// </summary>
		public bool Equals(SubscriptionBuiltinTopicData other) {
			if (other == null) {
				return false;
			}
			if (ReferenceEquals(this, other)) {
				return true;
			}
			
			return (this.key.Equals(other.key)
				&& this.participant_key.Equals(other.participant_key)
				&& this.topic_name.Equals(other.topic_name)
				&& this.type_name.Equals(other.type_name)
				&& this.durability.Equals(other.durability)
				&& this.deadline.Equals(other.deadline)
				&& this.latency_budget.Equals(other.latency_budget)
				&& this.liveliness.Equals(other.liveliness)
				&& this.reliability.Equals(other.reliability)
				&& this.ownership.Equals(other.ownership)
				&& this.destination_order.Equals(other.destination_order)
				&& this.user_data.Equals(other.user_data)
				&& this.time_based_filter.Equals(other.time_based_filter)
				&& this.presentation.Equals(other.presentation)
				&& this.partition.Equals(other.partition)
				&& this.topic_data.Equals(other.topic_data)
				&& this.group_data.Equals(other.group_data)
				&& this.type_consistency.Equals(other.type_consistency)
				&& this.data_representation.Equals(other.data_representation)
				&& this.data_tags.Equals(other.data_tags));
		}
		
		/// <summary>
		/// The cast yields null for null or for any other type, including the publication record,
		/// and that gives false. A derived instance passes the cast and is compared on these twenty
		/// members only.
		/// </summary>
		public override bool Equals(object obj) {
			return Equals(obj as SubscriptionBuiltinTopicData);
		}
		#pragma warning restore 1591
		
		/// <summary>
		/// Delegates to the shared SubscriptionBuiltinTopicDataSupport instance, where the text
		/// layout is defined.
		/// </summary>
		public override string ToString() {
			return SubscriptionBuiltinTopicDataSupport.Instance.ToString(this);
		}
	}
	
}
