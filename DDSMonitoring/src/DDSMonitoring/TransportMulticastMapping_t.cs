/*
 * Describes one multicast mapping entry, two bounded strings plus a nested
 * TransportMulticastMappingFunction_t, and serves as the element type of
 * TransportMulticastMappingQosPolicy. Copying goes deep into the nested object, and hash and
 * equality cover all three members in declaration order, so one entry equals another only when
 * both strings and the nested function all match.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class TransportMulticastMapping_t :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.TransportMulticastMapping_t>
    {

        [Bound(255)]
        public string addresses{ get; set; } = string.Empty;

        [Bound(255)]
        public string topic_expression{ get; set; } = string.Empty;

        public DDSMonitoring.TransportMulticastMappingFunction_t mapping_function{ get; set; }

        /// <summary>
        /// Gives the nested function its own empty instance so Equals and GetHashCode have an
        /// object to call into.
        /// </summary>
        public TransportMulticastMapping_t() {
            this.mapping_function = new DDSMonitoring.TransportMulticastMappingFunction_t();
        }
        /// <summary>
        /// Stores the given function object by reference, shared with the caller.
        /// </summary>
        public TransportMulticastMapping_t(
            string addresses,
            string topic_expression,
            DDSMonitoring.TransportMulticastMappingFunction_t mapping_function) {
            this.addresses = addresses;
            this.topic_expression = topic_expression;
            this.mapping_function = mapping_function;
        }

        public TransportMulticastMapping_t(TransportMulticastMapping_t other) {
            if (other == null) {
                return;
            }
            addresses = other.addresses;
            topic_expression = other.topic_expression;
            // Builds a new nested object, so changing the copy's function leaves other unchanged.
            mapping_function = new TransportMulticastMappingFunction_t(other.mapping_function);
        }

        public object Clone() {
            return new TransportMulticastMapping_t(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.addresses);
            hash.Add(this.topic_expression);
            // Adds the nested object's own hash, built from its dll and function_name.
            hash.Add(this.mapping_function);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.TransportMulticastMapping_t other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            return
                (this.addresses.Equals(other.addresses)) &&
                (this.topic_expression.Equals(other.topic_expression)) &&
                (this.mapping_function.Equals(other.mapping_function));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.TransportMulticastMapping_t);
        }

        public override string ToString() {
            return TransportMulticastMapping_tSupport.Instance.ToString(this);
        }

    }

}
