/*
 * Holds a list of transport encapsulation settings in a get-only sequence that only a constructor
 * can fill. Two policies are compared element by element using TransportEncapsulationSettings_t
 * equality. The copy constructor duplicates each element, while GetHashCode looks only at how many
 * elements there are.
 */
namespace DDSMonitoring
{
    using System;
    using System.Linq;

    using Renlarex.Types;

    #region TransportEncapsulationQosPolicy

    public class TransportEncapsulationQosPolicy : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<TransportEncapsulationQosPolicy>
    {
        /// <summary>
        /// The Bound attribute records 4 on this sequence; nothing in this class checks the element
        /// count against it.
        /// </summary>
        [Omg.Types.Bound(4)]
        public Omg.Types.ISequence<DDSMonitoring.TransportEncapsulationSettings_t> value { get; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TransportEncapsulationQosPolicy()
        {
            this.value = new Renlarex.Types.Sequence<DDSMonitoring.TransportEncapsulationSettings_t>();
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public TransportEncapsulationQosPolicy(
        Omg.Types.ISequence<DDSMonitoring.TransportEncapsulationSettings_t> value)
        {
            // Keeps the caller's sequence object itself, so adding to it later changes this
            // policy's contents and hash.
            this.value = value;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public TransportEncapsulationQosPolicy(TransportEncapsulationQosPolicy other)
        {
            // With a null source, value is never assigned and stays null, so reading its Count or
            // enumerating it on that instance fails.
            if (other == null)
            {
                return;
            }
            // Each element goes through its own copy constructor, so the new sequence and its
            // settings objects are separate from the source's.
            this.value = new Renlarex.Types.Sequence<DDSMonitoring.TransportEncapsulationSettings_t>(other.value.Select((element) => new DDSMonitoring.TransportEncapsulationSettings_t(element)));
        }

        public object Clone() => new TransportEncapsulationQosPolicy(this);

        public override int GetHashCode()
        {
            System.HashCode hash = default(System.HashCode);
            // Only the element count is hashed, so two policies holding one element each hash
            // alike whatever those elements contain, and Equals then separates them.
            hash.Add(this.value.Count);

            return hash.ToHashCode();
        }

        public bool Equals(TransportEncapsulationQosPolicy other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // SequenceEqual needs the same length and pairwise equality in order, using each
            // element's typed Equals.
            return this.value.SequenceEqual(other.value)
            ;
        }

        public override bool Equals(object obj) => this.Equals(obj as TransportEncapsulationQosPolicy);

        public override string ToString() => TransportEncapsulationQosPolicySupport.Instance.ToString(this);
    }
    #endregion // TransportEncapsulationQosPolicy
}
