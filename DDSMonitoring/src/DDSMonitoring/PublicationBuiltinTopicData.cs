/*
 * Holds one publication record in settable properties: two keys, a topic name and a type name that
 * each carry a declared bound of 255, and eighteen QoS policy members. The default constructor
 * gives every nested member a new default instance, the member-wise constructor assigns the given
 * arguments unchanged, and the copy constructor builds new nested instances from another record.
 * Clone goes through the copy constructor, and Equals and GetHashCode cover the same twenty-two
 * members, so equal records hash alike as long as each member type keeps its own Equals and
 * GetHashCode consistent. ToString is handed to the matching Support singleton.
 */
namespace DDSMonitoring {
	using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
	using System;
	
	/// <summary>
	/// Every property has a public setter, so a record can change after it has been hashed.
	/// Changing any member while the record is a key in a dictionary or set changes its hash code,
	/// and lookups can then miss it.
	/// </summary>
	public class PublicationBuiltinTopicData : IDataTransportType, ICloneable, IEquatable<PublicationBuiltinTopicData> {
		public BuiltinTopicKey_t key { get; set; }
		public BuiltinTopicKey_t participant_key { get; set; }
		public DurabilityQosPolicy durability { get; set; }
		public DurabilityServiceQosPolicy durability_service { get; set; }
		public DeadlineQosPolicy deadline { get; set; }
		public LatencyBudgetQosPolicy latency_budget { get; set; }
		public LivelinessQosPolicy liveliness { get; set; }
		public ReliabilityQosPolicy reliability { get; set; }
		public LifespanQosPolicy lifespan { get; set; }
		public UserDataQosPolicy user_data { get; set; }
		public OwnershipQosPolicy ownership { get; set; }
		public OwnershipStrengthQosPolicy ownership_strength { get; set; }
		public DestinationOrderQosPolicy destination_order { get; set; }
		public PresentationQosPolicy presentation { get; set; }
		public PartitionQosPolicy partition { get; set; }
		public TopicDataQosPolicy topic_data { get; set; }
		public GroupDataQosPolicy group_data { get; set; }
		public TypeConsistencyEnforcementQosPolicy type_consistency { get; set; }
		public DataRepresentationQosPolicy data_representation { get; set; }
		public DataTagQosPolicy data_tags { get; set; }
		
		/// <summary>
		/// The attribute only declares the bound of 255, and nothing in this class checks the
		/// length, so a longer name can still be set through the setter or the constructors. The
		/// empty-string initializer runs before any constructor body, so the name is never null
		/// unless a constructor assigns null.
		/// </summary>
		[Omg.Types.BoundAttribute(255)]		
		public string topic_name { get; set; } = string.Empty;
		
		/// <summary>
		/// Has the same declared bound and empty-string start as topic_name, and like it takes part
		/// in Equals and GetHashCode.
		/// </summary>
		[Omg.Types.BoundAttribute(255)]		
		public string type_name { get; set; } = string.Empty;
		
		/// <summary>
		/// Each nested member gets its own new default instance, so a new record can be read,
		/// compared and hashed at once without null checks, and two new records do not hold the
		/// same nested objects.
		/// </summary>
		public PublicationBuiltinTopicData() {
			key = new global::DDSMonitoring.BuiltinTopicKey_t();
			participant_key = new global::DDSMonitoring.BuiltinTopicKey_t();
			durability = new global::DDSMonitoring.DurabilityQosPolicy();
			durability_service = new global::DDSMonitoring.DurabilityServiceQosPolicy();
			deadline = new global::DDSMonitoring.DeadlineQosPolicy();
			latency_budget = new global::DDSMonitoring.LatencyBudgetQosPolicy();
			liveliness = new global::DDSMonitoring.LivelinessQosPolicy();
			reliability = new global::DDSMonitoring.ReliabilityQosPolicy();
			lifespan = new global::DDSMonitoring.LifespanQosPolicy();
			user_data = new global::DDSMonitoring.UserDataQosPolicy();
			ownership = new global::DDSMonitoring.OwnershipQosPolicy();
			ownership_strength = new global::DDSMonitoring.OwnershipStrengthQosPolicy();
			destination_order = new global::DDSMonitoring.DestinationOrderQosPolicy();
			presentation = new global::DDSMonitoring.PresentationQosPolicy();
			partition = new global::DDSMonitoring.PartitionQosPolicy();
			topic_data = new global::DDSMonitoring.TopicDataQosPolicy();
			group_data = new global::DDSMonitoring.GroupDataQosPolicy();
			type_consistency = new global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy();
			data_representation = new global::DDSMonitoring.DataRepresentationQosPolicy();
			data_tags = new global::DDSMonitoring.DataTagQosPolicy();
		}
		
		/// <summary>
		/// Assigns each argument directly to its property, with no copy constructor and no null
		/// check, unlike the copy constructor below. The names come third and fourth here, not last
		/// as in the property list. A null topic_name or type_name replaces the empty-string
		/// default.
		/// </summary>
		public PublicationBuiltinTopicData(
			global::DDSMonitoring.BuiltinTopicKey_t key,
			global::DDSMonitoring.BuiltinTopicKey_t participant_key,
			string topic_name,
			string type_name,
			global::DDSMonitoring.DurabilityQosPolicy durability,
			global::DDSMonitoring.DurabilityServiceQosPolicy durability_service,
			global::DDSMonitoring.DeadlineQosPolicy deadline,
			global::DDSMonitoring.LatencyBudgetQosPolicy latency_budget,
			global::DDSMonitoring.LivelinessQosPolicy liveliness,
			global::DDSMonitoring.ReliabilityQosPolicy reliability,
			global::DDSMonitoring.LifespanQosPolicy lifespan,
			global::DDSMonitoring.UserDataQosPolicy user_data,
			global::DDSMonitoring.OwnershipQosPolicy ownership,
			global::DDSMonitoring.OwnershipStrengthQosPolicy ownership_strength,
			global::DDSMonitoring.DestinationOrderQosPolicy destination_order,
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
			this.durability_service = durability_service;
			this.deadline = deadline;
			this.latency_budget = latency_budget;
			this.liveliness = liveliness;
			this.reliability = reliability;
			this.lifespan = lifespan;
			this.user_data = user_data;
			this.ownership = ownership;
			this.ownership_strength = ownership_strength;
			this.destination_order = destination_order;
			this.presentation = presentation;
			this.partition = partition;
			this.topic_data = topic_data;
			this.group_data = group_data;
			this.type_consistency = type_consistency;
			this.data_representation = data_representation;
			this.data_tags = data_tags;
		}
		
		/// <summary>
		/// Copy constructor used by Clone. A null argument returns at once, which leaves both names
		/// empty and every nested member unassigned, null for any member whose type is a class.
		/// Otherwise each nested member is rebuilt through the constructor of its own type that
		/// takes an instance of that type, so the new record holds new nested objects.
		/// </summary>
		public PublicationBuiltinTopicData(PublicationBuiltinTopicData other) {
			if (other == null) {
				return;
			}
			key = new BuiltinTopicKey_t(other.key);
			participant_key = new BuiltinTopicKey_t(other.participant_key);
			// Strings are immutable in .NET, so sharing the two name references is enough, and
			// they need no separate copy like the nested members.
			topic_name = other.topic_name;
			type_name = other.type_name;
			durability = new DurabilityQosPolicy(other.durability);
			durability_service = new DurabilityServiceQosPolicy(other.durability_service);
			deadline = new DeadlineQosPolicy(other.deadline);
			latency_budget = new LatencyBudgetQosPolicy(other.latency_budget);
			liveliness = new LivelinessQosPolicy(other.liveliness);
			reliability = new ReliabilityQosPolicy(other.reliability);
			lifespan = new LifespanQosPolicy(other.lifespan);
			user_data = new UserDataQosPolicy(other.user_data);
			ownership = new OwnershipQosPolicy(other.ownership);
			ownership_strength = new OwnershipStrengthQosPolicy(other.ownership_strength);
			destination_order = new DestinationOrderQosPolicy(other.destination_order);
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
		/// Returns object as ICloneable requires, so callers must cast the result back. The copy
		/// comes from the copy constructor and has the same rebuilt nested members.
		/// </summary>
		public object Clone() {
			return new PublicationBuiltinTopicData(this);
		}
		
		/// <summary>
		/// Adds the same twenty-two members that Equals compares to System.HashCode, one after
		/// another. HashCode hashes each one through its default equality comparer, so a null
		/// member adds a fixed value and does not throw. HashCode also uses a random seed for each
		/// process, so the result differs between runs and must not be stored or sent to another
		/// process.
		/// </summary>
		public override int GetHashCode() {
			HashCode hash = new HashCode();
			hash.Add(this.key);
			hash.Add(this.participant_key);
			hash.Add(this.topic_name);
			hash.Add(this.type_name);
			hash.Add(this.durability);
			hash.Add(this.durability_service);
			hash.Add(this.deadline);
			hash.Add(this.latency_budget);
			hash.Add(this.liveliness);
			hash.Add(this.reliability);
			hash.Add(this.lifespan);
			hash.Add(this.user_data);
			hash.Add(this.ownership);
			hash.Add(this.ownership_strength);
			hash.Add(this.destination_order);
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
		/// Null gives false and the same reference gives true before any member is compared. After
		/// that, Equals is called on each of this record's members in turn, stopping at the first
		/// mismatch, so this record's own members must not be null. The two names are compared
		/// ordinally and case-sensitively, so topic names that differ only in letter case make the
		/// records unequal.
		/// </summary>
		public bool Equals(PublicationBuiltinTopicData other) {
			if (other == null) {
				return false;
			}
			
			if (ReferenceEquals(this, other)) {
				return true;
			}
			
			return (this.key.Equals(other.key))
				&& (this.participant_key.Equals(other.participant_key))
				&& (this.topic_name.Equals(other.topic_name))
				&& (this.type_name.Equals(other.type_name))
				&& (this.durability.Equals(other.durability))
				&& (this.durability_service.Equals(other.durability_service))
				&& (this.deadline.Equals(other.deadline))
				&& (this.latency_budget.Equals(other.latency_budget))
				&& (this.liveliness.Equals(other.liveliness))
				&& (this.reliability.Equals(other.reliability))
				&& (this.lifespan.Equals(other.lifespan))
				&& (this.user_data.Equals(other.user_data))
				&& (this.ownership.Equals(other.ownership))
				&& (this.ownership_strength.Equals(other.ownership_strength))
				&& (this.destination_order.Equals(other.destination_order))
				&& (this.presentation.Equals(other.presentation))
				&& (this.partition.Equals(other.partition))
				&& (this.topic_data.Equals(other.topic_data))
				&& (this.group_data.Equals(other.group_data))
				&& (this.type_consistency.Equals(other.type_consistency))
				&& (this.data_representation.Equals(other.data_representation))
				&& (this.data_tags.Equals(other.data_tags));
		}
		
		/// <summary>
		/// The as cast turns null or an object of any other type into null, and the typed overload
		/// answers that with false. An instance of a derived class passes the cast and is compared
		/// on these members only.
		/// </summary>
		public override bool Equals(object obj) {
			return Equals(obj as PublicationBuiltinTopicData);
		}
		#pragma warning restore 1591
		
		/// <summary>
		/// The text form comes from the shared Instance of the Support type, so its format is
		/// defined there and not here.
		/// </summary>
		public override string ToString() {
			return PublicationBuiltinTopicDataSupport.Instance.ToString(this);
		}
	}
	
}
