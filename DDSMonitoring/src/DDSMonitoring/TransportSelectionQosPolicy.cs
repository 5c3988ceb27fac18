/*
 * Holds the list of enabled transport names. Copying builds a new sequence from the source's
 * strings, Equals compares the names in order, and the hash uses only their count.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Linq;

namespace DDSMonitoring
{
    public class TransportSelectionQosPolicy : IDataTransportType ,System.ICloneable,System.IEquatable<TransportSelectionQosPolicy>
    {
        /// <summary>
        /// Declares a bound of 128 names, which these constructors do not check. The property is
        /// get-only, so the list object is set only in a constructor.
        /// </summary>
        [Omg.Types.BoundAttribute(128)]
        public Omg.Types.ISequence<string> enabled_transports {
            get;
        }

        public TransportSelectionQosPolicy() {
            enabled_transports = new Renlarex.Types.Sequence<string>();
        }

        /// <summary>
        /// Keeps the caller's sequence by reference.
        /// </summary>
        public TransportSelectionQosPolicy(
            Omg.Types.ISequence<string> enabled_transports) {
            this.enabled_transports = enabled_transports;
        }

        /// <summary>
        /// A null source returns early, which leaves enabled_transports null.
        /// </summary>
        public TransportSelectionQosPolicy(TransportSelectionQosPolicy other) {
            if (other == null) {
                return;
            }
            enabled_transports = new Renlarex.Types.Sequence<string>(other.enabled_transports);
        }

        public object Clone() {
            return new TransportSelectionQosPolicy(this);
        }

        /// <summary>
        /// Any two lists of the same length, including two empty lists, get the same hash. Only
        /// lists that match element by element compare equal.
        /// </summary>
        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(enabled_transports.Count);
            return __h.ToHashCode();
        }

        public bool Equals(TransportSelectionQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // Order matters here, so ["a","b"] and ["b","a"] are unequal.
            return        
                enabled_transports.SequenceEqual(other.enabled_transports);
        }

        public override bool Equals(object obj) {
            return Equals(obj as TransportSelectionQosPolicy);
        }

        public override string ToString() {
            return TransportSelectionQosPolicySupport.Instance.ToString(this);
        }
    }
}
