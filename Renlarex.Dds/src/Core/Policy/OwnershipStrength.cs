/*
 * Wraps one integer strength as an immutable value, marked changeable at any time, and copies it
 * to and from the native strength policy struct. The default is read from the writer QoS default,
 * and With derives a changed copy through an OwnershipStrengthBuilder.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System;

    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;
    using Renlarex.Dds.Publication;

    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class OwnershipStrength : IEquatable<OwnershipStrength>
    {
        #region ValueProperty

        public int Value
        {
            get;
        }

        #endregion ValueProperty

        public static OwnershipStrength Default
            => DataWriterQos.Default.OwnershipStrength; 

        /// <summary>
        /// Any int is accepted, including zero and negative values; neither this constructor nor
        /// ToNative checks the range.
        /// </summary>
        public OwnershipStrength(int value)
        {
            Value = value;
        }

        #region Constructors

        internal OwnershipStrength(OwnershipStrengthBuilder data)
        {
            Value = data.Value;
        }

        #endregion Constructors

        public OwnershipStrength With(
            Action<OwnershipStrengthBuilder> build)
        {
            var builder = new OwnershipStrengthBuilder(this);

            build(builder);

            return builder.Build();
        }

        #region NativeHandling

        internal OwnershipStrength(ref DDS_OwnershipStrengthQosPolicy native)
        {
            Value = native.value;
        }

        internal void ToNative(ref DDS_OwnershipStrengthQosPolicy native)
        {
            native.value = Value;
        }

        #endregion NativeHandling

        #region ObjectOverridables

        /// <summary>
        /// Hashing and Equals both depend only on Value, so two instances with the same strength,
        /// say 10, are interchangeable as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = default;

            hash = HashCode.Combine(
                    Value);

            return hash;
        }

        /// <summary>
        /// A null argument, or one of another type, becomes null through the as cast and so yields
        /// false.
        /// </summary>
        public override bool Equals(object? other)
            => Equals(other as OwnershipStrength);

        public bool Equals(OwnershipStrength? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return 
                Value == other.Value;
        }

        #endregion ObjectOverridables
    }
}
