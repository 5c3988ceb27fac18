/*
 * Holds two strings, dll and function_name, as a transport data type nested inside
 * TransportMulticastMapping_t, whose copy, hash and equality call into this one. Both strings take
 * part in hashing and in ordinal equality.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class TransportMulticastMappingFunction_t :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.TransportMulticastMappingFunction_t>
    {

        /// <summary>
        /// Both strings carry a 255-character bound attribute and start empty.
        /// </summary>
        [Bound(255)]
        public string dll{ get; set; } = string.Empty;

        [Bound(255)]
        public string function_name{ get; set; } = string.Empty;

        public TransportMulticastMappingFunction_t() {

        }
        public TransportMulticastMappingFunction_t(
            string dll,
            string function_name) {
            this.dll = dll;
            this.function_name = function_name;
        }

        /// <summary>
        /// A null source leaves both strings empty; this is also what TransportMulticastMapping_t's
        /// copy constructor gets when its source's mapping_function is null.
        /// </summary>
        public TransportMulticastMappingFunction_t(TransportMulticastMappingFunction_t other) {
            if (other == null) {
                return;
            }
            dll = other.dll;
            function_name = other.function_name;
        }

        public object Clone() {
            return new TransportMulticastMappingFunction_t(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.dll);
            hash.Add(this.function_name);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.TransportMulticastMappingFunction_t other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // dll is compared first, and function_name only when dll matches.
            return
                (this.dll.Equals(other.dll)) &&
                (this.function_name.Equals(other.function_name));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.TransportMulticastMappingFunction_t);
        }

        public override string ToString() {
            return TransportMulticastMappingFunction_tSupport.Instance.ToString(this);
        }

    }

}
