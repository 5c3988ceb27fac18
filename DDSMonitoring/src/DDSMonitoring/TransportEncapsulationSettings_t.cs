/*
 * Pairs a list of transport names with a list of encapsulation kind numbers, giving the pair copy,
 * clone and structural equality so it can serve as an element of TransportEncapsulationQosPolicy.
 * Both lists live in get-only sequence properties that only constructors set.
 */
namespace DDSMonitoring
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Renlarex.Types;

    #region TransportEncapsulationSettings_t

    public class TransportEncapsulationSettings_t : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<TransportEncapsulationSettings_t>
    {
        /// <summary>
        /// List of transports to use for this encapsulation
        /// </summary>
        [Omg.Types.Bound(128)]
        public Omg.Types.ISequence<string> transports { get; }

        /// <summary>
        /// List of encapsulation kinds
        /// </summary>
        [Omg.Types.Bound(8)]
        public Omg.Types.ISequence<ushort> encapsulations { get; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TransportEncapsulationSettings_t()
        {
            // Starts both lists empty rather than null, so a default instance can be hashed and
            // compared at once.
            this.transports = new Renlarex.Types.Sequence<string>();
            this.encapsulations = new Renlarex.Types.Sequence<ushort>();
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        /// <param name="transports">
        /// List of transports to use for this encapsulation
        /// </param>
        /// <param name="encapsulations">
        /// List of encapsulation kinds
        /// </param>
        public TransportEncapsulationSettings_t(
        Omg.Types.ISequence<string> transports,
        Omg.Types.ISequence<ushort> encapsulations)
        {
            // Stores both sequences by reference, without null checks, so later changes by the
            // caller show here. The Bound values of 128 and 8 are not checked in this class.
            this.transports = transports;
            this.encapsulations = encapsulations;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public TransportEncapsulationSettings_t(TransportEncapsulationSettings_t other)
        {
            // A null source leaves both properties null.
            if (other == null)
            {
                return;
            }
            // Builds new Sequence objects from the source's elements. Strings and ushort values
            // need no deeper copy.
            this.transports = new Renlarex.Types.Sequence<string>(other.transports);
            this.encapsulations = new Renlarex.Types.Sequence<ushort>(other.encapsulations);
        }

        public object Clone() => new TransportEncapsulationSettings_t(this);

        public override int GetHashCode()
        {
            System.HashCode hash = default(System.HashCode);
            // Only the two counts are combined, so transports ["a","b"] with encapsulations [1]
            // hash the same as ["x","y"] with [7].
            hash.Add(this.transports.Count);
            hash.Add(this.encapsulations.Count);

            return hash.ToHashCode();
        }

        public bool Equals(TransportEncapsulationSettings_t other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Order matters, and strings compare ordinally by default, so ["a","b"] and ["b","a"]
            // are unequal, as are "A" and "a".
            return this.transports.SequenceEqual(other.transports)
            && this.encapsulations.SequenceEqual(other.encapsulations)
            ;
        }

        public override bool Equals(object obj) => this.Equals(obj as TransportEncapsulationSettings_t);

        public override string ToString() => TransportEncapsulationSettings_tSupport.Instance.ToString(this);
    }
    #endregion // TransportEncapsulationSettings_t
}
