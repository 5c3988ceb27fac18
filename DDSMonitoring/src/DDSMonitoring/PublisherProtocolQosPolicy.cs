/*
 * Wraps a single boolean publisher-protocol setting in the same mutable, cloneable, value-compared
 * shape as the other QoS types, with formatting delegated to
 * PublisherProtocolQosPolicySupport.Instance.
 */
namespace DDSMonitoring
{
    using System;

    using Renlarex.Types;

    #region PublisherProtocolQosPolicy

    /// <summary>
    /// These QoS policies control wire-protocol related behavior within the Publisher
    /// </summary>
    public class PublisherProtocolQosPolicy : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<PublisherProtocolQosPolicy>
    {
        /// <summary>
        /// False unless the initializing constructor, a copy or the setter changes it; the default
        /// constructor leaves it untouched.
        /// </summary>
        public bool vendor_specific_entity { get; set; } = default(bool);

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PublisherProtocolQosPolicy()
        {
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public PublisherProtocolQosPolicy(
        bool vendor_specific_entity)
        {
            this.vendor_specific_entity = vendor_specific_entity;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public PublisherProtocolQosPolicy(PublisherProtocolQosPolicy other)
        {
            // Copying from null gives the same state as the default constructor, false, since the
            // flag is the only thing to set.
            if (other == null)
            {
                return;
            }
            this.vendor_specific_entity = other.vendor_specific_entity;
        }

        public object Clone() => new PublisherProtocolQosPolicy(this);

        /// <summary>
        /// Within one process only two hash values are possible, one for each flag value.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = default(System.HashCode);
            hash.Add(this.vendor_specific_entity);
            return hash.ToHashCode();
        }

        /// <summary>
        /// After the null and same-reference checks, equality reduces to comparing the one flag.
        /// </summary>
        public bool Equals(PublisherProtocolQosPolicy other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return this.vendor_specific_entity.Equals(other.vendor_specific_entity)
            ;
        }

        public override bool Equals(object obj) => this.Equals(obj as PublisherProtocolQosPolicy);

        public override string ToString() => PublisherProtocolQosPolicySupport.Instance.ToString(this);
    }
    #endregion // PublisherProtocolQosPolicy
}
