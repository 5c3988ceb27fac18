using System;
using Omg.Types;

namespace Renlarex.Types.Builtin
{
    /// <summary>
    /// A single string type.
    /// </summary>
    /// <remarks>
    /// The underlying string used to represent the elements of the sequence may have a maximum
    /// length that is less or equal than the string bound specified in this type.
    /// </remarks>
    public class StringTopicType :
        IEquatable<StringTopicType>, IEquatable<string>
    {
        /// <summary>
        /// String value of a StringTopicType instance.
        /// </summary>
        [Bound(1024)]
        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// Returns the String representation of the sample.
        /// </summary>
        /// <returns>String <see cref="Value"/> of this instance.</returns>
        public override string ToString()
        {
            return this.Value;
        }

        /// <summary>
        /// Indicates whether this sample is equal to another object.
        /// </summary>
        /// <remarks>
        /// Another StringTopicType is compared by calling <see cref="Equals(StringTopicType)"/>;
        /// any other object is compared with <see cref="Value"/>.
        /// </remarks>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns><c>true</c> if the sample represents the same value; otherwise <c>false</c>
        /// .</returns>
        public override bool Equals(object obj)
        {
            // Another sample is compared by its Value; any other object, a plain string included,
            // is compared directly with Value.
            if (obj is StringTopicType other)
            {
                return Equals(other);
            }

            // object.Equals treats two nulls as equal, so a null Value equals a null argument.
            return object.Equals(this.Value, obj);
        }

        /// <summary>
        /// Implements the <see cref="IEquatable{T}"/> interface by comparing the this instance
        /// with the given parameter.
        /// </summary>
        /// <param name="other">StringTopicType to compare with this instance.</param>
        /// <returns><c>true</c> if the parameter and this instance are equal; otherwise
        /// <c>false</c>.</returns>
        public bool Equals(StringTopicType other)
        {
            // Throws NullReferenceException when other is null.
            return Object.Equals(this.Value, other.Value);
        }

        public bool Equals(string other)
        {
            return Object.Equals(this.Value, other);
        }

        /// <summary>
        /// Serves as a hash function for the this instance.
        /// </summary>
        /// <returns>A hash code for the current dynamic object.</returns>
        public override int GetHashCode()
        {
            // The hash depends only on Value, in line with Equals; equal values give equal hashes,
            // including two null values.
            return HashCode.Combine(this.Value);
        }

        /// <summary>
        /// A null string gives a sample whose Value is null, not an empty string.
        /// </summary>
        public static implicit operator StringTopicType(string value)
            => new StringTopicType { Value = value };

        /// <summary>
        /// Converting a null sample throws NullReferenceException.
        /// </summary>
        public static implicit operator string(StringTopicType sample)
            => sample.Value;
    }
}
