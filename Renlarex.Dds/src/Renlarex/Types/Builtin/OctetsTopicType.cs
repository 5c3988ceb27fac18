/*
 * Wraps a byte sequence as a topic value that is compared by content: instances are equal when
 * their bytes match in order, and the text form is Base64. Constructors start empty, keep a
 * caller's sequence by reference, or build from another instance's bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Omg.Types;

namespace Renlarex.Types.Builtin
{
    public class OctetsTopicType : IEquatable<OctetsTopicType>
    {
        public OctetsTopicType()
        {
            Value = new Sequence<Byte>();
        }

        /// <summary>
        /// Stores this exact sequence, so later changes made through either reference are seen by
        /// both.
        /// </summary>
        public OctetsTopicType(Sequence<Byte> sharedSequence)
        {
            Value = sharedSequence;
        }

        public OctetsTopicType(OctetsTopicType other)
        {
            Value = new Sequence<Byte>((IEnumerable<Byte>)other.Value);
        }

        public ISequence<Byte> Value { get; }

        public bool Equals(OctetsTopicType other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Value.SequenceEqual(other.Value);
        }

        public override bool Equals(object obj) => Equals(obj as OctetsTopicType);

        public override string ToString() => Convert.ToBase64String(Value.ToArray());

        /// <summary>
        /// Mixes only the length and the first and last bytes, which keeps equal values on equal
        /// hashes; {1,2,3} and {1,9,3} share a hash but are unequal.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Value.Count);

            if (Value.Count > 0)
            {
                hash.Add(Value[0]);
                hash.Add(Value[Value.Count - 1]);
            }

            return hash.ToHashCode();
        }
    }
}
