/*
 * Holds a 64-bit integer and a CdrPaddingKind value as a transport data type; both enter the hash
 * and both must match for equality. Copy and clone duplicate the two values directly.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class TypeSupportQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.TypeSupportQosPolicy>
    {

        /// <summary>
        /// Any long is accepted; it starts at 0.
        /// </summary>
        public long plugin_data{ get; set; } = 0;

        public DDSMonitoring.CdrPaddingKind cdr_padding_kind{ get; set; }

        /// <summary>
        /// The enum property has no initializer, so this constructor sets ZERO_CDR_PADDING.
        /// </summary>
        public TypeSupportQosPolicy() {
            this.cdr_padding_kind = DDSMonitoring.CdrPaddingKind.ZERO_CDR_PADDING;
        }
        public TypeSupportQosPolicy(
            long plugin_data,
            DDSMonitoring.CdrPaddingKind cdr_padding_kind) {
            this.plugin_data = plugin_data;
            this.cdr_padding_kind = cdr_padding_kind;
        }

        /// <summary>
        /// A null source leaves plugin_data at 0 and cdr_padding_kind at the enum's zero value, not
        /// necessarily ZERO_CDR_PADDING.
        /// </summary>
        public TypeSupportQosPolicy(TypeSupportQosPolicy other) {
            if (other == null) {
                return;
            }
            plugin_data = other.plugin_data;
            cdr_padding_kind = other.cdr_padding_kind;
        }

        public object Clone() {
            return new TypeSupportQosPolicy(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.plugin_data);
            hash.Add(this.cdr_padding_kind);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.TypeSupportQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // plugin_data is compared before the padding kind, which is skipped when the integers
            // differ.
            return
                (this.plugin_data.Equals(other.plugin_data)) &&
                (this.cdr_padding_kind.Equals(other.cdr_padding_kind));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.TypeSupportQosPolicy);
        }

        public override string ToString() {
            return TypeSupportQosPolicySupport.Instance.ToString(this);
        }

    }

}
