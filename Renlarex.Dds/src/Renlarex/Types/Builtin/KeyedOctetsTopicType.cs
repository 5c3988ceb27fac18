/*
 * Defines a sample type with a string key and a byte sequence value, and the attributes mark Key
 * as the key with bounds of 1024 and 2048. Construction, copying, equality and hashing are defined
 * here, while text formatting is handed to KeyedOctetsTopicTypeSupport.
 */
namespace Renlarex.Types.Builtin
{

    using System.Linq;
    using System;

    /**
     * Use this type for the topic definition.
     * @see Renlarex.Types.Builtin.KeyedOctetsTopicTypeSupport for how to instantiate
     * and use the type support.
     */
    public class 
    KeyedOctetsTopicType : 
        System.IEquatable<KeyedOctetsTopicType>
    {
        [Omg.Types.Key, Omg.Types.Bound(1024)]
        public string Key { get ; set ; } = string.Empty ;

        [Omg.Types.Bound(2048)]
        public Omg.Types.ISequence<Byte> Value { get; }

        public KeyedOctetsTopicType()
        {
            Value = new Renlarex.Types.Sequence<Byte>();
        }

        public KeyedOctetsTopicType(
            string Key,
             Omg.Types.ISequence<Byte> Value)
        {
            this.Key = Key ; 
            // Keeps the passed sequence object itself, so later changes through the caller's
            // reference show up in this sample.
            this.Value = Value ; 
        }

        public KeyedOctetsTopicType(KeyedOctetsTopicType other)
        {
            // A null source returns early, leaving Key at its empty default.
            if (other == null) return;
            Key = other.Key ; 
            // Builds a new Sequence from the source's Value, so the two samples do not hold the
            // same sequence object.
            Value = new Renlarex.Types.Sequence<Byte>(other.Value); 
        }

        public override int GetHashCode() 
        {
            System.HashCode hc = new System.HashCode();
            hc.Add(Key);
            // Hashes the byte count, not the bytes, which stays consistent with Equals: two values
            // of equal length but different bytes hash alike yet compare unequal.
            hc.Add(Value.Count);
            return hc.ToHashCode();
        }

        public bool Equals(KeyedOctetsTopicType other)
        {
            if (other == null) return false;
            if (this == other) return true;
            // Key uses string equality, and SequenceEqual compares the bytes pairwise in order, so
            // { 1, 2 } and { 2, 1 } differ.
            return Key.Equals(other.Key) && Enumerable.SequenceEqual(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as KeyedOctetsTopicType);
        }

        public override string ToString() 
        {
            return KeyedOctetsTopicTypeSupport.Instance.ToString(this);
        }
    }

} // namespace Renlarex.Types.Builtin
