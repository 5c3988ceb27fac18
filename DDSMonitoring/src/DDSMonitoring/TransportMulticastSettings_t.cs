/*
 * Describes one multicast receive setting as a list of transport names, a receive address string
 * and a port number. Copying builds a new sequence from the source's strings. The hash uses the
 * transport count, the address and the port, while Equals compares the transport list in order and
 * then the address and port.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Linq;

namespace DDSMonitoring
{
    public class TransportMulticastSettings_t : IDataTransportType ,System.ICloneable,System.IEquatable<TransportMulticastSettings_t>
    {
        /// <summary>
        /// Declares a bound of 128 entries, which the constructors here do not enforce. The
        /// property is get-only, so only constructors assign it.
        /// </summary>
        [Omg.Types.BoundAttribute(128)]
        public Omg.Types.ISequence<string> transports {
            get;
        }

        /// <summary>
        /// Declares a bound of 40 characters, which is not checked here. The address starts as an
        /// empty string rather than null.
        /// </summary>
        [Omg.Types.BoundAttribute(40)]
        public string receive_address { get; set; } = string.Empty;

        public int receive_port { get; set; }

        public TransportMulticastSettings_t() {
            transports = new Renlarex.Types.Sequence<string>();
        }

        /// <summary>
        /// Stores the given sequence by reference, so the caller's later changes to it show up
        /// here.
        /// </summary>
        public TransportMulticastSettings_t(
            Omg.Types.ISequence<string> transports,
            string receive_address,
            int receive_port) {
            this.transports = transports;
            this.receive_address = receive_address;
            this.receive_port = receive_port;
        }

        public TransportMulticastSettings_t(TransportMulticastSettings_t other) {
            if (other == null) {
                return;
            }
            // Strings cannot be changed in place, so the string elements themselves can be shared
            // with the source; only the sequence object needs to be new.
            transports = new Renlarex.Types.Sequence<string>(other.transports);
            receive_address = other.receive_address;
            receive_port = other.receive_port;
        }

        public object Clone() {
            return new TransportMulticastSettings_t(this);
        }

        /// <summary>
        /// Hashes the transport count instead of the names. Equal lists always have equal counts,
        /// so this agrees with Equals. For example, ["a"] and ["b"] with the same address and port
        /// hash alike but compare unequal.
        /// </summary>
        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(transports.Count);
            __h.Add(receive_address);
            __h.Add(receive_port);
            return __h.ToHashCode();
        }

        public bool Equals(TransportMulticastSettings_t other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // SequenceEqual compares the strings by value and in order, so ["a","b"] and ["b","a"]
            // are unequal.
            return        
                transports.SequenceEqual(other.transports) &&
                receive_address.Equals(other.receive_address) &&
                receive_port.Equals(other.receive_port);
        }

        public override bool Equals(object obj) {
            return Equals(obj as TransportMulticastSettings_t);
        }

        public override string ToString() {
            return TransportMulticastSettings_tSupport.Instance.ToString(this);
        }
    }
}
