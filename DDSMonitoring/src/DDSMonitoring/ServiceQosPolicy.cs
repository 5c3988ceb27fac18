/*
 * Carries one ServiceQosPolicyKind value as a transport data type, with hashing and equality on
 * that value alone.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class ServiceQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.ServiceQosPolicy>
    {

        public DDSMonitoring.ServiceQosPolicyKind kind{ get; set; }

        /// <summary>
        /// NO_SERVICE_QOS is set here because the property has no initializer.
        /// </summary>
        public ServiceQosPolicy() {
            this.kind = DDSMonitoring.ServiceQosPolicyKind.NO_SERVICE_QOS;
        }
        public ServiceQosPolicy(
            DDSMonitoring.ServiceQosPolicyKind kind) {
            this.kind = kind;
        }

        /// <summary>
        /// With a null source, kind stays at the enum's zero value, which need not be the
        /// NO_SERVICE_QOS that the parameterless constructor sets.
        /// </summary>
        public ServiceQosPolicy(ServiceQosPolicy other) {
            if (other == null) {
                return;
            }
            kind = other.kind;
        }

        public object Clone() {
            return new ServiceQosPolicy(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.kind);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.ServiceQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            return
                (this.kind.Equals(other.kind));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.ServiceQosPolicy);
        }

        public override string ToString() {
            return ServiceQosPolicySupport.Instance.ToString(this);
        }

    }

}
