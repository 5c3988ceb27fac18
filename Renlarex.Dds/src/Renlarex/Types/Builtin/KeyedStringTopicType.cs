/*
 * Defines a sample type whose string key and string value both carry a 1024 bound, with Key marked
 * as the key. Equality and hashing both use Key and Value together, and ToString formats the pair
 * directly instead of going through a type support class.
 */
namespace Renlarex.Types.Builtin
{
    using System;

    /**
     * Use this type for the topic definition.
     * @see Renlarex.Types.Builtin.KeyedStringTopicTypeSupport for how to instantiate
     * and use the type support.
     */
    public class 
    KeyedStringTopicType : 
        System.IEquatable<KeyedStringTopicType>
    {
        [Omg.Types.Key, Omg.Types.Bound(1024)]
        public string Key { get ; set ; } = string.Empty ;

        [Omg.Types.Bound(1024)]
        public string Value { get ; set ; } = string.Empty ;

        public KeyedStringTopicType()
        {
        }

        public KeyedStringTopicType(
            string Key,
            string Value)
        {
            this.Key = Key ; 
            this.Value = Value ; 
        }

        public KeyedStringTopicType(KeyedStringTopicType other)
        {
            // A null source returns early, leaving both strings at their empty defaults.
            if (other == null) return;
            Key = other.Key ; 
            // Both members are strings, so sharing them with the source is enough and no separate
            // copy step is needed.
            Value = other.Value ; 
        }

        public override int GetHashCode() 
        {
            System.HashCode hc = new System.HashCode();
            hc.Add(Key);
            hc.Add(Value);
            // Combines the same two members that Equals compares, so equal samples always produce
            // equal hashes.
            return hc.ToHashCode();
        }

        public bool Equals(KeyedStringTopicType other)
        {
            if (other == null) return false;
            if (this == other) return true;
            // The check uses string equality on Key and then on Value, and both must match.
            return Key.Equals(other.Key) && Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as KeyedStringTopicType);
        }

        public override string ToString() 
        {
            // With Key "a" and Value "b", this produces "[Key = a, Value = b]".
            return "[Key = " + Key + 
            ", Value = " + Value + "]";
        }
    }

} // namespace Renlarex.Types.Builtin
