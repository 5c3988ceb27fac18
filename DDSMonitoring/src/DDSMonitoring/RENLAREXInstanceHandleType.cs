/*
 * Defines small transport types that each wrap one or a few fields. They all follow one pattern: a
 * default constructor, a constructor taking every field, a copy constructor, Clone built on that
 * copy constructor, GetHashCode and Equals over their fields, and ToString handed to a matching
 * Support singleton. The array-backed types (RENLAREXInstanceHandle with 16 bytes,
 * BuiltinTopicKey_t with 4 ints) allocate fresh arrays when copied but keep the caller's array
 * when given one directly. InstanceHandle_t nests a RENLAREXInstanceHandle and defers copying,
 * hashing and equality to it; apart from that nesting the types share no state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Xml.Serialization;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    /// <summary>
    /// Class definition for RENLAREXInstanceHandle.
    /// </summary>
    public class RENLAREXInstanceHandle : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<RENLAREXInstanceHandle>
    {
        /* language=C# array */
        public byte[] value { get; set; }

        /* language=C# property */
        public uint length { get; set; }

        /* language=C# property */
        public bool isValid { get; set; }

        /// <summary>
        /// Starts a handle with a 16-element byte array, while length stays 0 and isValid false,
        /// the defaults for uint and bool.
        /// </summary>
        public RENLAREXInstanceHandle()
        {
            // A freshly allocated byte array already holds zeros, so the loop below writes the
            // same zeros the allocation produced.
            value = new byte[16];
            for (int i = 0; i < 16; ++i)
            {
                value[i] = 0;
            }
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so later writes through either reference
        /// show up in both. Its length is not checked here, while the copy constructor later reads
        /// 16 elements and GetHashCode reads element 0.
        /// </summary>
        public RENLAREXInstanceHandle(
            byte[] value,
            uint length,
            bool isValid)
        {
            this.value = value;
            this.length = length;
            this.isValid = isValid;
        }

        public RENLAREXInstanceHandle(RENLAREXInstanceHandle other)
        {
            // On null other every property keeps its default: value stays null, unlike with the
            // parameterless constructor, length is 0 and isValid false.
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            // Copies exactly 16 bytes into a fresh array, so other.value must have at least 16
            // elements and bytes past index 15 are not carried over. Example: a 20-byte source
            // yields a 16-byte copy, which Equals reports as unequal to the source because
            // SequenceEqual also compares lengths.
            value = new byte[16];
            for (int i = 0; i < 16; ++i)
            {
                value[i] = other.value[i];
            }

            length = other.length;
            isValid = other.isValid;
        }

        public object Clone()
        {
            // The copy constructor gives the clone its own byte array, so changing the clone's
            // bytes leaves this handle untouched.
            return new RENLAREXInstanceHandle(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // Only the first byte of value enters the hash, together with length and isValid.
            // Handles that are equal under Equals always share these three, so the hash agrees
            // with Equals. Handles differing only in bytes 1 to 15 share a hash and are told apart
            // by Equals. value must be non-null and non-empty here.
            hashCode.Add(value[0]);
            hashCode.Add(length);
            hashCode.Add(isValid);
            return hashCode.ToHashCode();
        }

        public bool Equals(RENLAREXInstanceHandle other)
        {
            // The cast to Object makes this a plain reference comparison with null.
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // SequenceEqual compares array lengths and then every byte in order, so equality
            // covers the whole array, not just the first byte used by GetHashCode.
            return value.SequenceEqual(other.value)
                && length.Equals(other.length)
                && isValid.Equals(other.isValid);
        }

        public override bool Equals(Object obj)
        {
            // The as cast yields null for any object that is not a RENLAREXInstanceHandle, so such
            // arguments reach the null guard and compare unequal.
            return Equals(obj as RENLAREXInstanceHandle);
        }

        public override string ToString()
        {
            // Text formatting comes from the RENLAREXInstanceHandleSupport singleton, and this
            // type adds none of its own.
            return RENLAREXInstanceHandleSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for DomainId_t.
    /// </summary>
    public class DomainId_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<DomainId_t>
    {
        /* language=C# property */
        public int Value { get; set; }

        /// <summary>
        /// Value keeps the int default of 0.
        /// </summary>
        public DomainId_t()
        {

        }

        public DomainId_t(
            int Value)
        {
            this.Value = Value;
        }

        public DomainId_t(DomainId_t other)
        {
            // On null other, Value stays 0, the same state the parameterless constructor gives.
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            Value = other.Value;
        }

        public object Clone()
        {
            return new DomainId_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // The hash depends on Value alone, the same single field Equals compares, so equal
            // domain ids always hash alike.
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(DomainId_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // Two instances are equal exactly when their Value ints match, for example 0 and 0,
            // but not 0 and 1.
            return Value.Equals(other.Value);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as DomainId_t);
        }

        public override string ToString()
        {
            return DomainId_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for BuiltinTopicKey_t.
    /// </summary>
    public class BuiltinTopicKey_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<BuiltinTopicKey_t>
    {
        /* language=C# array */
        public int[] value { get; set; }

        /// <summary>
        /// Starts the key as four ints, all zero.
        /// </summary>
        public BuiltinTopicKey_t()
        {
            value = new int[4];
            for (int i = 0; i < 4; ++i)
            {
                value[i] = 0;
            }
        }

        /// <summary>
        /// Keeps the caller's array without copying it or checking its length. The copy constructor
        /// later reads four elements and GetHashCode reads element 0.
        /// </summary>
        public BuiltinTopicKey_t(
            int[] value)
        {
            this.value = value;
        }

        public BuiltinTopicKey_t(BuiltinTopicKey_t other)
        {
            // On null other, value stays null rather than getting the four-int array of the
            // parameterless constructor.
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            // Copies exactly four ints into a new array, so the clone does not share storage with
            // other. A longer source loses its elements past index 3.
            value = new int[4];
            for (int i = 0; i < 4; ++i)
            {
                value[i] = other.value[i];
            }

        }

        public object Clone()
        {
            return new BuiltinTopicKey_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // Only value[0] is hashed. Keys that are equal under Equals share it, while keys
            // differing only in elements 1 to 3, such as {1,2,3,4} and {1,9,9,9}, collide and are
            // separated by Equals.
            hashCode.Add(value[0]);
            return hashCode.ToHashCode();
        }

        public bool Equals(BuiltinTopicKey_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // Compares array lengths and then each int in order.
            return value.SequenceEqual(other.value);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as BuiltinTopicKey_t);
        }

        public override string ToString()
        {
            return BuiltinTopicKey_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for InstanceHandle_t.
    /// </summary>
    public class InstanceHandle_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<InstanceHandle_t>
    {
        /* language=C# property */
        public RENLAREXInstanceHandle Value { get; set; }

        public InstanceHandle_t()
        {
            // Wraps a fresh zeroed 16-byte handle, so Value is non-null after default
            // construction.
            Value = new RENLAREXInstanceHandle();
        }

        public InstanceHandle_t(
            RENLAREXInstanceHandle Value)
        {
            // Stores the given handle by reference, so changes made to it elsewhere are seen
            // through this wrapper.
            this.Value = Value;
        }

        public InstanceHandle_t(InstanceHandle_t other)
        {
            // On null other, Value stays null. If other.Value is itself null, the nested copy
            // constructor leaves the new handle's byte array null.
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            // Goes through the RENLAREXInstanceHandle copy constructor, so the clone gets its own byte
            // array instead of sharing other's.
            Value = new RENLAREXInstanceHandle(other.Value);
        }

        public object Clone()
        {
            return new InstanceHandle_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // HashCode.Add calls RENLAREXInstanceHandle.GetHashCode, so this hash follows the same
            // first-byte, length and isValid rule.
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(InstanceHandle_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // Delegates to RENLAREXInstanceHandle.Equals, which compares all bytes, length and isValid.
            return Value.Equals(other.Value);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as InstanceHandle_t);
        }

        public override string ToString()
        {
            return InstanceHandle_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for ReturnCode_t.
    /// </summary>
    public class ReturnCode_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<ReturnCode_t>
    {
        /* language=C# property */
        public int Value { get; set; }

        public ReturnCode_t()
        {

        }

        public ReturnCode_t(
            int Value)
        {
            // Stores the code as given. No range is checked, so any int is accepted.
            this.Value = Value;
        }

        public ReturnCode_t(ReturnCode_t other)
        {
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            // Value is a plain int, so this assignment is already an independent copy.
            Value = other.Value;
        }

        public object Clone()
        {
            return new ReturnCode_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(ReturnCode_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // Equality is a straight int comparison of Value.
            return Value.Equals(other.Value);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as ReturnCode_t);
        }

        public override string ToString()
        {
            return ReturnCode_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for QosPolicyId_t.
    /// </summary>
    public class QosPolicyId_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<QosPolicyId_t>
    {
        /* language=C# property */
        public int Value { get; set; }

        public QosPolicyId_t()
        {

        }

        public QosPolicyId_t(
            int Value)
        {
            // Stores the id as given, with no check against any set of known ids.
            this.Value = Value;
        }

        public QosPolicyId_t(QosPolicyId_t other)
        {
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            Value = other.Value;
        }

        public object Clone()
        {
            return new QosPolicyId_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(QosPolicyId_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // Equal exactly when the two int Values match.
            return Value.Equals(other.Value);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as QosPolicyId_t);
        }

        public override string ToString()
        {
            return QosPolicyId_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for DataRepresentationId_t.
    /// </summary>
    public class DataRepresentationId_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<DataRepresentationId_t>
    {
        /* language=C# property */
        public short Value { get; set; }

        public DataRepresentationId_t()
        {

        }

        public DataRepresentationId_t(
            short Value)
        {
            // Value is a short, so callers holding an int must narrow it before calling.
            this.Value = Value;
        }

        public DataRepresentationId_t(DataRepresentationId_t other)
        {
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            Value = other.Value;
        }

        public object Clone()
        {
            return new DataRepresentationId_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // The hash uses the short Value alone, matching Equals.
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(DataRepresentationId_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            return Value.Equals(other.Value);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as DataRepresentationId_t);
        }

        public override string ToString()
        {
            return DataRepresentationId_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for Duration_t.
    /// </summary>
    public class Duration_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<Duration_t>
    {
        /* language=C# property */
        public int sec { get; set; }

        /* language=C# property */
        public uint nanosec { get; set; }

        /// <summary>
        /// sec and nanosec both start at 0.
        /// </summary>
        public Duration_t()
        {

        }

        /// <summary>
        /// Stores both parts as given. Nothing keeps nanosec below one billion or combines the two
        /// fields.
        /// </summary>
        public Duration_t(
            int sec,
            uint nanosec)
        {
            this.sec = sec;
            this.nanosec = nanosec;
        }

        public Duration_t(Duration_t other)
        {
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            sec = other.sec;
            nanosec = other.nanosec;
        }

        public object Clone()
        {
            return new Duration_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // Both fields feed the hash, so spans written with different sec and nanosec splits
            // usually hash differently.
            hashCode.Add(sec);
            hashCode.Add(nanosec);
            return hashCode.ToHashCode();
        }

        public bool Equals(Duration_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // Comparison is field by field with no normalisation. For example, sec 1 with nanosec
            // 0 and sec 0 with nanosec 1,000,000,000 describe the same span but compare unequal.
            return sec.Equals(other.sec)
                && nanosec.Equals(other.nanosec);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as Duration_t);
        }

        public override string ToString()
        {
            return Duration_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for Time_t.
    /// </summary>
    public class Time_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<Time_t>
    {
        /* language=C# property */
        public int sec { get; set; }

        /* language=C# property */
        public uint nanosec { get; set; }

        public Time_t()
        {

        }

        /// <summary>
        /// As in Duration_t, sec is signed and nanosec unsigned, and both are stored unchanged.
        /// </summary>
        public Time_t(
            int sec,
            uint nanosec)
        {
            this.sec = sec;
            this.nanosec = nanosec;
        }

        public Time_t(Time_t other)
        {
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            sec = other.sec;
            nanosec = other.nanosec;
        }

        public object Clone()
        {
            return new Time_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(sec);
            hashCode.Add(nanosec);
            return hashCode.ToHashCode();
        }

        public bool Equals(Time_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // The two fields must match separately. A time given as sec 5 with nanosec
            // 1,500,000,000 is unequal to sec 6 with nanosec 500,000,000.
            return sec.Equals(other.sec)
                && nanosec.Equals(other.nanosec);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as Time_t);
        }

        public override string ToString()
        {
            return Time_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for StringSequence.
    /// </summary>
    public class StringSequence : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<StringSequence>
    {
        /* language=C# sequence */
        [Bound(100)]
        public Omg.Types.ISequence<string> Value { get; }

        public StringSequence()
        {
            // Value has no setter, so the sequence object chosen in a constructor stays for the
            // life of the instance.
            Value = new Renlarex.Types.Sequence<string>();
        }

        public StringSequence(
            Omg.Types.ISequence<string> Value)
        {
            // Keeps the caller's sequence object, so its owner and this instance see the same
            // elements.
            this.Value = Value;
        }

        public StringSequence(StringSequence other)
        {
            // On null other, Value stays null. Because Value has no setter, it cannot be assigned
            // afterwards.
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            // A new Sequence is built from other.Value, so the copy and the source are separate
            // sequence objects. The strings themselves are immutable and can be shared.
            Value = new Renlarex.Types.Sequence<string>(other.Value);
        }

        public object Clone()
        {
            return new StringSequence(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // Only the element count is hashed. Equal sequences always have the same count, so the
            // hash agrees with Equals. Example: ["a","b"] and ["c","d"] both hash from count 2 and
            // are told apart by Equals.
            hashCode.Add(Value.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(StringSequence other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // SequenceEqual compares counts and then each string in order with the default string
            // comparer, which is ordinal and case-sensitive, so ["A"] is not equal to ["a"].
            return Value.SequenceEqual(other.Value);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as StringSequence);
        }

        public override string ToString()
        {
            return StringSequenceSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Class definition for EndpointGroup_t.
    /// </summary>
    public class EndpointGroup_t : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<EndpointGroup_t>
    {
        /* language=C# string */
        [Bound(255)]
        public string role_name { get; set; } = string.Empty;

        /* language=C# property */
        public int quorum { get; set; }

        /// <summary>
        /// role_name keeps its string.Empty initializer, so a default instance has a non-null name,
        /// and quorum is 0.
        /// </summary>
        public EndpointGroup_t()
        {

        }

        public EndpointGroup_t(
            string role_name,
            int quorum)
        {
            // The string.Empty initializer runs first and is then replaced by the argument,
            // whatever string the caller passes.
            this.role_name = role_name;
            this.quorum = quorum;
        }

        public EndpointGroup_t(EndpointGroup_t other)
        {
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            // Strings are immutable, so sharing the reference behaves like an independent copy.
            role_name = other.role_name;
            quorum = other.quorum;
        }

        public object Clone()
        {
            return new EndpointGroup_t(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // Both fields feed the hash. The string hash follows the same ordinal text that Equals
            // compares.
            hashCode.Add(role_name);
            hashCode.Add(quorum);
            return hashCode.ToHashCode();
        }

        public bool Equals(EndpointGroup_t other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // string.Equals is ordinal and case-sensitive, so role names "Primary" and "primary"
            // make two groups unequal even when their quorum matches.
            return role_name.Equals(other.role_name)
                && quorum.Equals(other.quorum);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as EndpointGroup_t);
        }

        public override string ToString()
        {
            return EndpointGroup_tSupport.Instance.ToString(this);
        }
    }
}
