/*
 * Holds a boolean and an integer level as a transport data type; both feed the hash and both must
 * match for equality. Copy and clone duplicate the two values directly, since neither is a
 * reference.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class ExclusiveAreaQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.ExclusiveAreaQosPolicy>
    {

        public bool use_shared_exclusive_area{ get; set; } = false;

        /// <summary>
        /// Any int is accepted, negative values included; it starts at 0.
        /// </summary>
        public int level{ get; set; } = 0;

        public ExclusiveAreaQosPolicy() {

        }
        public ExclusiveAreaQosPolicy(
            bool use_shared_exclusive_area,
            int level) {
            this.use_shared_exclusive_area = use_shared_exclusive_area;
            this.level = level;
        }

        /// <summary>
        /// With a null source the new instance keeps the defaults, false and 0.
        /// </summary>
        public ExclusiveAreaQosPolicy(ExclusiveAreaQosPolicy other) {
            if (other == null) {
                return;
            }
            use_shared_exclusive_area = other.use_shared_exclusive_area;
            level = other.level;
        }

        public object Clone() {
            return new ExclusiveAreaQosPolicy(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.use_shared_exclusive_area);
            hash.Add(this.level);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.ExclusiveAreaQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // The flag is compared first, and the level is skipped when the flags differ.
            return
                (this.use_shared_exclusive_area.Equals(other.use_shared_exclusive_area)) &&
                (this.level.Equals(other.level));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.ExclusiveAreaQosPolicy);
        }

        public override string ToString() {
            return ExclusiveAreaQosPolicySupport.Instance.ToString(this);
        }

    }

}
