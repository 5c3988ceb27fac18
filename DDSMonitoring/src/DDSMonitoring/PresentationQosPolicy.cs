using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	/// <summary>
	/// Holds an access scope and three bool flags, with cloning, value equality and hashing over
	/// all four. Every member is a value type copied field by field, so a clone shares nothing with
	/// its source. Formatting is handed to PresentationQosPolicySupport.
	/// </summary>
	public class PresentationQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<PresentationQosPolicy>
	{
		public PresentationQosPolicyAccessScopeKind access_scope { get; set; }

		public bool coherent_access { get; set; }

		public bool ordered_access { get; set; }

		public bool drop_incomplete_coherent_set { get; set; }

		public PresentationQosPolicy() {
			// The scope defaults to INSTANCE_PRESENTATION_QOS, and all three flags stay false.
			this.access_scope = PresentationQosPolicyAccessScopeKind.INSTANCE_PRESENTATION_QOS;
		}

		public PresentationQosPolicy(PresentationQosPolicyAccessScopeKind access_scope, bool coherent_access, bool ordered_access, bool drop_incomplete_coherent_set) {
			this.access_scope = access_scope;
			this.coherent_access = coherent_access;
			this.ordered_access = ordered_access;
			this.drop_incomplete_coherent_set = drop_incomplete_coherent_set;
		}

		public PresentationQosPolicy(PresentationQosPolicy other) {
			// A null source returns early, which leaves access_scope at its enum's zero value
			// rather than INSTANCE_PRESENTATION_QOS.
			if (other == null) {
				return;
			}
			this.access_scope = other.access_scope;
			this.coherent_access = other.coherent_access;
			this.ordered_access = other.ordered_access;
			this.drop_incomplete_coherent_set = other.drop_incomplete_coherent_set;
		}

		public object Clone() {
			return new PresentationQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            // The hash is built from the same four members that Equals compares, so equal
            // instances always hash alike.
            hashCode.Add(access_scope);
            hashCode.Add(coherent_access);
            hashCode.Add(ordered_access);
            hashCode.Add(drop_incomplete_coherent_set);
            return hashCode.ToHashCode();
		}

		public bool Equals(PresentationQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.access_scope.Equals(other.access_scope) && 
				this.coherent_access.Equals(other.coherent_access) && 
				this.ordered_access.Equals(other.ordered_access) && 
				this.drop_incomplete_coherent_set.Equals(other.drop_incomplete_coherent_set) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			return this.Equals(obj as PresentationQosPolicy);
		}

		public override string ToString()
		{
			return PresentationQosPolicySupport.Instance.ToString(this);
		}
	}
}
