/*
 * Holds a publish-mode setting made of a PublishModeQosPolicyKind, a flow controller name string
 * and an Int32 priority, with copy, equality and hashing over those three. The parameterless
 * constructor selects SYNCHRONOUS_PUBLISH_MODE_QOS, and the name starts as an empty string under
 * every constructor that does not replace it. ToString is delegated to
 * PublishModeQosPolicySupport.Instance.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using Omg.Types;

namespace DDSMonitoring
{
    public class PublishModeQosPolicy : ICloneable, IEquatable<PublishModeQosPolicy>, IDataTransportType
    {
        /// <summary>
        /// BoundAttribute(255) is metadata only; the setter itself accepts a string of any length,
        /// or null.
        /// </summary>
        [BoundAttribute(255)]
        public System.String flow_controller_name
        { 
            get;
            set;
        } = string.Empty;

        public PublishModeQosPolicyKind kind
        { 
            get;
            set;
        }

        public System.Int32 priority
        { 
            get;
            set;
        }

        public PublishModeQosPolicy() 
        {

            kind = PublishModeQosPolicyKind.SYNCHRONOUS_PUBLISH_MODE_QOS;

        }

        /// <summary>
        /// Parameter order is kind, name, priority, not the properties' declaration order. A null
        /// name is stored as given.
        /// </summary>
        public PublishModeQosPolicy(PublishModeQosPolicyKind kind, System.String flow_controller_name, System.Int32 priority) 
        { 
            this.kind = kind;

            this.flow_controller_name = flow_controller_name;

            this.priority = priority;

        }

        public PublishModeQosPolicy(PublishModeQosPolicy other)
        {
            if (other == null) {
                return;
            }

            kind = other.kind;

            // Strings are immutable, so taking the source's reference is enough for an independent
            // copy.
            flow_controller_name = other.flow_controller_name;

            priority = other.priority;
        } 

        public object Clone()
        {
            return new PublishModeQosPolicy(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(kind);
            hashCode.Add(flow_controller_name);
            hashCode.Add(priority);
            return hashCode.ToHashCode();
        }

        public bool Equals(PublishModeQosPolicy other)
        {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) 
            {
                return true;
            }

            // The name check calls Equals on this instance's string, so it expects
            // flow_controller_name to be non-null here. The comparison is ordinal and
            // case-sensitive.
            return kind.Equals(other.kind) && 
                   flow_controller_name.Equals(other.flow_controller_name) && 
                   priority.Equals(other.priority);
        }

        public override bool Equals(object obj) 
        {
            return Equals(obj as PublishModeQosPolicy);
        }

        public override System.String ToString()
        {
            return PublishModeQosPolicySupport.Instance.ToString(this);
        }
    }
}
