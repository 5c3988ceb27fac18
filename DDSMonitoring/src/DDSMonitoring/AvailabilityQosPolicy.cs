/*
 * Holds availability settings as a transport data type with value semantics: a flag, two
 * Duration_t waiting times and a sequence of EndpointGroup_t. Clone goes through the copy
 * constructor, which builds new Duration_t objects and a rebuilt group list. Equals compares all
 * four members in declaration order. GetHashCode uses the group count rather than the groups
 * themselves, so equal objects still hash alike.
 */
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class AvailabilityQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<AvailabilityQosPolicy>
	{
		public bool enable_required_subscriptions { get; set; }

		public Duration_t max_data_availability_waiting_time { get; set; }

		public Duration_t max_endpoint_availability_waiting_time { get; set; }

		/// <summary>
		/// The 256-element bound is attribute metadata; no code in this class checks the count
		/// against it.
		/// </summary>
		[Omg.Types.Bound(256)]
		public Omg.Types.ISequence<EndpointGroup_t> required_matched_endpoint_groups { get; }

		public AvailabilityQosPolicy() {
			this.max_data_availability_waiting_time = new Duration_t();
			this.max_endpoint_availability_waiting_time = new Duration_t();
			this.required_matched_endpoint_groups = new Renlarex.Types.Sequence<EndpointGroup_t>();
		}

		public AvailabilityQosPolicy(bool enable_required_subscriptions, Duration_t max_data_availability_waiting_time, Duration_t max_endpoint_availability_waiting_time, Omg.Types.ISequence<EndpointGroup_t> required_matched_endpoint_groups) {
			this.enable_required_subscriptions = enable_required_subscriptions;
			this.max_data_availability_waiting_time = max_data_availability_waiting_time;
			this.max_endpoint_availability_waiting_time = max_endpoint_availability_waiting_time;
			// The caller's sequence reference is stored as it is, so edits made through either
			// reference show in both.
			this.required_matched_endpoint_groups = required_matched_endpoint_groups;
		}

		public AvailabilityQosPolicy(AvailabilityQosPolicy other) {
			// A null source returns early, which leaves every property at its type default.
			if (other == null) {
				return;
			}
			this.enable_required_subscriptions = other.enable_required_subscriptions;
			this.max_data_availability_waiting_time = new Duration_t(other.max_data_availability_waiting_time);
			this.max_endpoint_availability_waiting_time = new Duration_t(other.max_endpoint_availability_waiting_time);
			// Each group is rebuilt through EndpointGroup_t's copy constructor, so the clone's
			// list is a new object.
			this.required_matched_endpoint_groups = new Renlarex.Types.Sequence<EndpointGroup_t>(other.required_matched_endpoint_groups.Select(element => new EndpointGroup_t(element)));
		}

		public object Clone() {
			return new AvailabilityQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(enable_required_subscriptions);
            hashCode.Add(max_data_availability_waiting_time);
            hashCode.Add(max_endpoint_availability_waiting_time);
            // Only the count is hashed: groups [a, b] and [b, a] give the same hash but compare
            // unequal, which is allowed.
            hashCode.Add(required_matched_endpoint_groups.Count());
            return hashCode.ToHashCode();
		}

		public bool Equals(AvailabilityQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.enable_required_subscriptions.Equals(other.enable_required_subscriptions) && 
				this.max_data_availability_waiting_time.Equals(other.max_data_availability_waiting_time) && 
				this.max_endpoint_availability_waiting_time.Equals(other.max_endpoint_availability_waiting_time) && 
				this.required_matched_endpoint_groups.SequenceEqual(other.required_matched_endpoint_groups) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			// The as cast turns null or any other type into null, and the typed Equals then
			// returns false.
			return this.Equals(obj as AvailabilityQosPolicy);
		}

		public override string ToString()
		{
			return AvailabilityQosPolicySupport.Instance.ToString(this);
		}
	}
}
