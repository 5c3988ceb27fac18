/*
 * Defines data classes that travel on the message bus, plus type-support classes for further topic
 * types. Each data class keeps private fields behind plain properties. Its copy constructor copies
 * those fields, and Clone calls that constructor. Equals compares the fields one by one, and
 * GetHashCode combines the same fields with System.HashCode, so an instance can act as a
 * dictionary key as long as it is not changed. ToString passes the object to a matching support
 * singleton. Each support class gets its Instance from the service environment's type-support
 * factory and gives its base a plugin and a Lazy dynamic type that is built only when first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Omg.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Types;
using Renlarex.Dds.Core;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Holds a channel name, a topic name, a list of allowed payload type names, a multicast group and
/// a time to live. The list is the only collection member and the only member without a setter, so
/// how it is shared or copied depends on which constructor made the object.
/// </summary>
public class RemoteCommandChannelConfiguration 
:
    IDataTransportType,
    ICloneable,
    IEquatable<RemoteCommandChannelConfiguration>
{

    #region constructors

    /// <summary>
    /// Creates an empty sequence so that AllowedPayloadTypes is non-null when Equals, GetHashCode
    /// or the copy constructor reads it. The strings start as String.Empty through their field
    /// initializers, and the two ints start at 0.
    /// </summary>
    public RemoteCommandChannelConfiguration()
    {
        unchecked
        {
            _AllowedPayloadTypes = new Renlarex.Types.Sequence<string>();
        }
    }

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    public RemoteCommandChannelConfiguration(
        string ChannelName, 
        string TopicName, 
        ISequence<string> AllowedPayloadTypes, 
        int MulticastGroup, 
        int TimeToLive
        )
    {
        this.ChannelName = ChannelName;
        this.TopicName = TopicName;
        // Keeps the caller's sequence object itself, not a copy, so a later change made through
        // either reference shows up in both. Use the copy constructor or Clone when the
        // configuration needs its own list.
        this._AllowedPayloadTypes = AllowedPayloadTypes;
        this.MulticastGroup = MulticastGroup;
        this.TimeToLive = TimeToLive;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public RemoteCommandChannelConfiguration(RemoteCommandChannelConfiguration other)
    {
        // A null source returns before any assignment, so the new object has only what its field
        // initializers give; no sequence is created on this path.
        if (other == null)
            return;

        unchecked
        {
            ChannelName = other.ChannelName;
            TopicName = other.TopicName;
            // Builds a new Sequence from the source's items, so the cloned list can grow or shrink
            // without affecting the original. The string items themselves are shared, which is
            // harmless because strings are immutable. The cast passes the source to the
            // constructor as IEnumerable<string>.
            _AllowedPayloadTypes = new Renlarex.Types.Sequence<string>((System.Collections.Generic.IEnumerable<string>)other.AllowedPayloadTypes);
            MulticastGroup = other.MulticastGroup;
            TimeToLive = other.TimeToLive;
        }
    }

    #endregion

    #region cloning

    /// <summary>
    /// Clone method
    /// </summary>
    public object Clone()
    {
        // Goes through the copy constructor, so the clone gets its own payload-type list. The
        // result comes back as object and must be cast back by the caller.
        return new RemoteCommandChannelConfiguration(this);
    }

    #endregion

    #region equality

    /// <summary>
    /// Hash code method
    /// </summary>
    public override int GetHashCode()
    {
        // System.HashCode combines values in the order they are added, so swapping the values of
        // ChannelName and TopicName changes the hash. For the list only its count is added. Equal
        // configurations have equal sequences and therefore equal counts, which keeps the hash
        // consistent with Equals, while two lists of the same length but different items simply
        // collide. HashCode is seeded per process, so these values must not be stored or sent
        // between processes.
        HashCode hashCode = default(HashCode);
        hashCode.Add(ChannelName);
        hashCode.Add(TopicName);
        hashCode.Add(((ICollection<string>)AllowedPayloadTypes).Count);
        hashCode.Add(MulticastGroup);
        hashCode.Add(TimeToLive);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// IEquatable<T> implementation (for performance)
    /// </summary>
    public bool Equals(RemoteCommandChannelConfiguration other)
    {
        // A null argument gives false and the same reference gives true, both before any field is
        // read.
        if (other == null)
            return false;

        if (object.ReferenceEquals(this, other))
            return true;

        unchecked
        {
            // Fields are checked in declaration order, and the first mismatch returns false. Each
            // string comparison calls Equals on this instance's value, so that value must be
            // non-null, as the String.Empty initializers ensure. The comparison is ordinal and
            // case-sensitive, so "Cmd" and "cmd" differ.
            if (ChannelName.Equals(other.ChannelName) == false) return false;
            if (TopicName.Equals(other.TopicName) == false) return false;
            // SequenceEqual compares items pairwise in order. ["A","B"] and ["B","A"] are
            // therefore unequal, even though GetHashCode sees the same count of 2 for both and
            // gives them the same contribution.
            if (AllowedPayloadTypes.SequenceEqual((IEnumerable<string>)other.AllowedPayloadTypes) == false) return false;
            if (MulticastGroup.Equals(other.MulticastGroup) == false) return false;
            if (TimeToLive.Equals(other.TimeToLive) == false) return false;
        }
        return true;
    }

    /// <summary>
    /// Equals override for all ref-type /w correct null checks
    /// </summary>
    public override bool Equals(object obj)
    {
        // The as cast turns null, or any object that is not a RemoteCommandChannelConfiguration,
        // into null, and the typed Equals then returns false.
        return Equals(obj as RemoteCommandChannelConfiguration);
    }

    #endregion

    #region members


    #region Channel name
    /// <summary>channel name.</summary>

    private String _ChannelName = String.Empty;

    /// <summary>
    /// Declares a bound of 128 for the type support; the setter below stores a string of any length
    /// without checking it.
    /// </summary>
    [BoundAttribute(128)]
    public String ChannelName
    {
        get
        {
            return _ChannelName;
        }
        set
        {
            _ChannelName = value;
        }
    }
    #endregion
    
    #region Topic name
    /// <summary>logical topic name.</summary>

    private String _TopicName = String.Empty;

    /// <summary>
    /// TopicName is declared with a bound of 255 and is not checked against it here.
    /// </summary>
    [BoundAttribute(255)]
    public String TopicName
    {
        get
        {
            return _TopicName;
        }
        set
        {
            _TopicName = value;
        }
    }
    #endregion
    
    #region Allowed payload types
    /// <summary>allowed payload types.</summary>

    private ISequence<String> _AllowedPayloadTypes;

    /// <summary>
    /// Callers can change the list's contents through the returned sequence but cannot replace the
    /// sequence after construction. The bound of 64 is declared here and is not checked by this
    /// class.
    /// </summary>
    [BoundAttribute(64)]
    public ISequence<String> AllowedPayloadTypes
    {
        get
        {
            return _AllowedPayloadTypes;
        }
    }
    #endregion
    
    #region Multicast group
    /// <summary>multicast group.</summary>

    private int _MulticastGroup = 0;

    public int MulticastGroup
    {
        get
        {
            return _MulticastGroup;
        }
        set
        {
            _MulticastGroup = value;
        }
    }
    #endregion
    
    #region Time to live
    /// <summary>time to live.</summary>

    private int _TimeToLive = 0;

    /// <summary>
    /// Signed, with no range check, so negative values are stored as given.
    /// </summary>
    public int TimeToLive
    {
        get
        {
            return _TimeToLive;
        }
        set
        {
            _TimeToLive = value;
        }
    }
    #endregion
    #endregion
    
    /// <summary>returns the content as string.</summary>
    public override string ToString()
    {
        // The text layout comes from the support singleton for this type, not from the properties
        // listed here.
        return RemoteCommandChannelConfigurationSupport.Instance.ToString(this);
    }
}



/// <summary>
/// Pairs a UTC time stamp, held as a long, with a validity flag. The flag takes part in equality
/// and hashing, so a stamp of 1000 marked valid and the same stamp marked invalid are two different
/// values.
/// </summary>
public class StfTime 
:
    IDataTransportType,
    ICloneable,
    IEquatable<StfTime>
{

    #region constructors

    /// <summary>
    /// The field initializers make the default instance time 0 marked invalid.
    /// </summary>
    public StfTime()
    {
    }

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    public StfTime(
        long TimeStampUTC, 
        bool IsValid
        )
    {
        this.TimeStampUTC = TimeStampUTC;
        this.IsValid = IsValid;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public StfTime(StfTime other)
    {
        // Both members are value types, so a null source leaves 0 and false, and a non-null source
        // is copied in full.
        if (other == null)
            return;

        unchecked
        {
            TimeStampUTC = other.TimeStampUTC;
            IsValid = other.IsValid;
        }
    }

    #endregion

    #region cloning

    /// <summary>
    /// Clone method
    /// </summary>
    public object Clone()
    {
        return new StfTime(this);
    }

    #endregion

    #region equality

    /// <summary>
    /// Hash code method
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes exactly the two members that Equals compares, in the same order.
        HashCode hashCode = default(HashCode);
        hashCode.Add(TimeStampUTC);
        hashCode.Add(IsValid);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// IEquatable<T> implementation (for performance)
    /// </summary>
    public bool Equals(StfTime other)
    {
        if (other == null)
            return false;

        if (object.ReferenceEquals(this, other))
            return true;

        unchecked
        {
            // Long and bool comparisons cannot meet a null, so this Equals needs nothing from its
            // members beyond the null check on the argument.
            if (TimeStampUTC.Equals(other.TimeStampUTC) == false) return false;
            if (IsValid.Equals(other.IsValid) == false) return false;
        }
        return true;
    }

    /// <summary>
    /// Equals override for all ref-type /w correct null checks
    /// </summary>
    public override bool Equals(object obj)
    {
        // Returns false for null or for any object that is not a StfTime.
        return Equals(obj as StfTime);
    }

    #endregion

    #region members


    #region TimeStamp UTC
    /// <summary>timestamp of time in UTC.</summary>

    private long _TimeStampUTC = 0L;

    /// <summary>
    /// The unit and epoch of this long are not set here; the setter accepts any value, negatives
    /// included.
    /// </summary>
    public long TimeStampUTC
    {
        get
        {
            return _TimeStampUTC;
        }
        set
        {
            _TimeStampUTC = value;
        }
    }
    #endregion
    
    #region Is valid
    /// <summary>true if STF time is valid.</summary>

    private bool _IsValid = false;

    public bool IsValid
    {
        get
        {
            return _IsValid;
        }
        set
        {
            _IsValid = value;
        }
    }
    #endregion
    #endregion
    
    /// <summary>returns the content as string.</summary>
    public override string ToString()
    {
        // Formatting is delegated to StfTimeSupport.Instance.
        return StfTimeSupport.Instance.ToString(this);
    }
}



/// <summary>
/// Holds a long time value and an unsigned TimeToLife. It has no validity flag, so every instance,
/// including the default 0/0 one, is compared only by these two numbers.
/// </summary>
public class STFTimes 
:
    IDataTransportType,
    ICloneable,
    IEquatable<STFTimes>
{

    #region constructors

    public STFTimes()
    {
    }

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    public STFTimes(
        long STFTime, 
        uint TimeToLife
        )
    {
        this.STFTime = STFTime;
        this.TimeToLife = TimeToLife;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public STFTimes(STFTimes other)
    {
        // A null source leaves STFTime 0 and TimeToLife 0.
        if (other == null)
            return;

        unchecked
        {
            STFTime = other.STFTime;
            TimeToLife = other.TimeToLife;
        }
    }

    #endregion

    #region cloning

    /// <summary>
    /// Clone method
    /// </summary>
    public object Clone()
    {
        return new STFTimes(this);
    }

    #endregion

    #region equality

    /// <summary>
    /// Hash code method
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes the same two members that Equals checks; for example, STFTime 7 with TimeToLife 3
        // and STFTime 3 with TimeToLife 7 are unequal and are combined in a different order.
        HashCode hashCode = default(HashCode);
        hashCode.Add(STFTime);
        hashCode.Add(TimeToLife);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// IEquatable<T> implementation (for performance)
    /// </summary>
    public bool Equals(STFTimes other)
    {
        if (other == null)
            return false;

        if (object.ReferenceEquals(this, other))
            return true;

        unchecked
        {
            // STFTime is checked first, so a time mismatch returns false before TimeToLife is
            // read.
            if (STFTime.Equals(other.STFTime) == false) return false;
            if (TimeToLife.Equals(other.TimeToLife) == false) return false;
        }
        return true;
    }

    /// <summary>
    /// Equals override for all ref-type /w correct null checks
    /// </summary>
    public override bool Equals(object obj)
    {
        // The as cast gives null for other types, so an StfTime passed here compares unequal even
        // when its numbers match.
        return Equals(obj as STFTimes);
    }

    #endregion

    #region members


    #region STF time
    /// <summary>timestamp in STF scale.</summary>

    private long _STFTime = 0L;

    public long STFTime
    {
        get
        {
            return _STFTime;
        }
        set
        {
            _STFTime = value;
        }
    }
    #endregion
    
    #region Time to life
    /// <summary>time to life.</summary>

    private uint _TimeToLife = 0U;

    /// <summary>
    /// Being a uint, this member cannot hold a negative value. Assigning a signed int needs an
    /// explicit cast, and in an unchecked context that cast turns -1 into 4294967295.
    /// </summary>
    public uint TimeToLife
    {
        get
        {
            return _TimeToLife;
        }
        set
        {
            _TimeToLife = value;
        }
    }
    #endregion
    #endregion
    
    /// <summary>returns the content as string.</summary>
    public override string ToString()
    {
        // Formatting is delegated to STFTimesSupport.Instance.
        return STFTimesSupport.Instance.ToString(this);
    }
}



/// <summary>
/// Describes one topic: its name, QoS profile number, transport type name, multicast group,
/// assembly name, topic group, coherent group and replication flag. MaxFrequency sits outside
/// equality, hashing and copying.
/// </summary>
public class TopicConfiguration 
:
    IDataTransportType,
    ICloneable,
    IEquatable<TopicConfiguration>
{

    #region constructors

    /// <summary>
    /// The field initializers give empty strings, zero numbers, IsReplicated false and MaxFrequency
    /// "".
    /// </summary>
    public TopicConfiguration()
    {
    }

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    public TopicConfiguration(
        String TopicName, 
        int QosProfile, 
        String TransportTypeName, 
        int MulticastGroup, 
        String AssemblyFullName, 
        String TopicGroupName, 
        String CoherentGroupName, 
        bool IsReplicated
        )
    {
        // Assigns the eight members that take part in equality. MaxFrequency is not a parameter
        // and stays "" unless it is set afterwards.
        this.TopicName = TopicName;
        this.QosProfile = QosProfile;
        this.TransportTypeName = TransportTypeName;
        this.MulticastGroup = MulticastGroup;
        this.AssemblyFullName = AssemblyFullName;
        this.TopicGroupName = TopicGroupName;
        this.CoherentGroupName = CoherentGroupName;
        this.IsReplicated = IsReplicated;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public TopicConfiguration(TopicConfiguration other)
    {
        // A null source returns at once, so every member keeps its initializer.
        if (other == null)
            return;

        unchecked
        {
            // Copies the same eight members as the constructor above. MaxFrequency is not copied,
            // so Clone returns an object whose MaxFrequency is "" whatever the source held.
            TopicName = other.TopicName;
            QosProfile = other.QosProfile;
            TransportTypeName = other.TransportTypeName;
            MulticastGroup = other.MulticastGroup;
            AssemblyFullName = other.AssemblyFullName;
            TopicGroupName = other.TopicGroupName;
            CoherentGroupName = other.CoherentGroupName;
            IsReplicated = other.IsReplicated;
        }
    }

    #endregion

    #region cloning

    /// <summary>
    /// Clone method
    /// </summary>
    public object Clone()
    {
        return new TopicConfiguration(this);
    }

    #endregion

    #region equality

    /// <summary>
    /// Hash code method
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes the eight members in declaration order and leaves out MaxFrequency, which keeps
        // the hash in line with Equals.
        HashCode hashCode = default(HashCode);
        hashCode.Add(TopicName);
        hashCode.Add(QosProfile);
        hashCode.Add(TransportTypeName);
        hashCode.Add(MulticastGroup);
        hashCode.Add(AssemblyFullName);
        hashCode.Add(TopicGroupName);
        hashCode.Add(CoherentGroupName);
        hashCode.Add(IsReplicated);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// IEquatable<T> implementation (for performance)
    /// </summary>
    public bool Equals(TopicConfiguration other)
    {
        if (other == null)
            return false;

        if (object.ReferenceEquals(this, other))
            return true;

        unchecked
        {
            // Each string member (TopicName, TransportTypeName, AssemblyFullName, TopicGroupName,
            // CoherentGroupName) is compared by calling Equals on this side's value, so those
            // values must be non-null here. A null on the other side only makes the result false.
            if (TopicName.Equals(other.TopicName) == false) return false;
            if (QosProfile.Equals(other.QosProfile) == false) return false;
            if (TransportTypeName.Equals(other.TransportTypeName) == false) return false;
            if (MulticastGroup.Equals(other.MulticastGroup) == false) return false;
            if (AssemblyFullName.Equals(other.AssemblyFullName) == false) return false;
            if (TopicGroupName.Equals(other.TopicGroupName) == false) return false;
            if (CoherentGroupName.Equals(other.CoherentGroupName) == false) return false;
            // Two configurations that differ only in MaxFrequency pass every check and compare
            // equal.
            if (IsReplicated.Equals(other.IsReplicated) == false) return false;
        }
        return true;
    }

    /// <summary>
    /// Equals override for all ref-type /w correct null checks
    /// </summary>
    public override bool Equals(object obj)
    {
        // Returns false for null or for any object that is not a TopicConfiguration.
        return Equals(obj as TopicConfiguration);
    }

    #endregion

    #region members


    #region Topic name
    /// <summary>logical topic name.</summary>

    private String _TopicName = String.Empty;

    /// <summary>
    /// A bound of 255 is declared for the topic name; the setter stores the value as given.
    /// </summary>
    [BoundAttribute(255)]
    public String TopicName
    {
        get
        {
            return _TopicName;
        }
        set
        {
            _TopicName = value;
        }
    }
    #endregion
    
    #region Qos profile
    /// <summary>qos profile.</summary>

    private int _QosProfile = 0;

    public int QosProfile
    {
        get
        {
            return _QosProfile;
        }
        set
        {
            _QosProfile = value;
        }
    }
    #endregion
    
    #region Transport type name
    /// <summary>name of topic transport type.</summary>

    private String _TransportTypeName = String.Empty;

    /// <summary>
    /// TransportTypeName has the largest declared bound in this class, 1024. It is declared only,
    /// and the setter does not check it.
    /// </summary>
    [BoundAttribute(1024)]
    public String TransportTypeName
    {
        get
        {
            return _TransportTypeName;
        }
        set
        {
            _TransportTypeName = value;
        }
    }
    #endregion
    
    #region Multicast group
    /// <summary>multicast group.</summary>

    private int _MulticastGroup = 0;

    public int MulticastGroup
    {
        get
        {
            return _MulticastGroup;
        }
        set
        {
            _MulticastGroup = value;
        }
    }
    #endregion
    
    #region Assembly full name
    /// <summary>full name of assembly.</summary>

    private String _AssemblyFullName = String.Empty;

    /// <summary>
    /// AssemblyFullName shares the declared bound of 255 and is stored as given.
    /// </summary>
    [BoundAttribute(255)]
    public String AssemblyFullName
    {
        get
        {
            return _AssemblyFullName;
        }
        set
        {
            _AssemblyFullName = value;
        }
    }
    #endregion
    
    #region Topic group name 
    /// <summary>logical topic group name.</summary>

    private String _TopicGroupName = String.Empty;

    [BoundAttribute(255)]
    public String TopicGroupName
    {
        get
        {
            return _TopicGroupName;
        }
        set
        {
            _TopicGroupName = value;
        }
    }
    #endregion
    
    #region Coherent topic group name 
    /// <summary>logical coherent topic group name.</summary>

    private String _CoherentGroupName = String.Empty;

    /// <summary>
    /// TopicGroupName and CoherentGroupName are separate strings, and nothing in this class links
    /// one to the other.
    /// </summary>
    [BoundAttribute(255)]
    public String CoherentGroupName
    {
        get
        {
            return _CoherentGroupName;
        }
        set
        {
            _CoherentGroupName = value;
        }
    }
    #endregion

    #region Is replicated
    /// <summary>true if topic is to be replicated.</summary>

    private bool _IsReplicated = false;

    /// <summary>
    /// Takes part in Equals and GetHashCode, so flipping this flag makes an otherwise identical
    /// configuration unequal.
    /// </summary>
    public bool IsReplicated
    {
        get
        {
            return _IsReplicated;
        }
        set
        {
            _IsReplicated = value;
        }
    }
    #endregion

    #region Max frequency
    /// <summary>Highest publish frequency as text; not carried by the native mirror.</summary>

    public String MaxFrequency { get; set; } = "";
    #endregion
    #endregion
    
    /// <summary>returns the content as string.</summary>
    public override string ToString()
    {
        // Formatting is delegated to TopicConfigurationSupport.Instance.
        return TopicConfigurationSupport.Instance.ToString(this);
    }
}



/// <summary>
/// Bundles a segment count, a resolution, a frame rate, a UTC creation time, two short vendor
/// strings and a validity flag. All seven members take part in copying, equality and hashing.
/// </summary>
public class QuamemexTimeCode 
:
    IDataTransportType,
    ICloneable,
    IEquatable<QuamemexTimeCode>
{

    #region constructors

    /// <summary>
    /// The default instance has all numbers 0, both vendor strings empty and IsValid false.
    /// </summary>
    public QuamemexTimeCode()
    {
    }

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    public QuamemexTimeCode(
        int TimeCodeSegmentCount, 
        uint Resolution, 
        uint FrameRate, 
        long CreationTimeUTC, 
        String VendorTimeCode, 
        String VendorKey, 
        bool IsValid
        )
    {
        // Nothing is validated, so a FrameRate of 0 or a negative TimeCodeSegmentCount is stored
        // as given.
        this.TimeCodeSegmentCount = TimeCodeSegmentCount;
        this.Resolution = Resolution;
        this.FrameRate = FrameRate;
        this.CreationTimeUTC = CreationTimeUTC;
        this.VendorTimeCode = VendorTimeCode;
        this.VendorKey = VendorKey;
        this.IsValid = IsValid;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public QuamemexTimeCode(QuamemexTimeCode other)
    {
        // A null source leaves every member at its initializer.
        if (other == null)
            return;

        unchecked
        {
            TimeCodeSegmentCount = other.TimeCodeSegmentCount;
            Resolution = other.Resolution;
            FrameRate = other.FrameRate;
            CreationTimeUTC = other.CreationTimeUTC;
            VendorTimeCode = other.VendorTimeCode;
            VendorKey = other.VendorKey;
            IsValid = other.IsValid;
        }
    }

    #endregion

    #region cloning

    /// <summary>
    /// Clone method
    /// </summary>
    public object Clone()
    {
        return new QuamemexTimeCode(this);
    }

    #endregion

    #region equality

    /// <summary>
    /// Hash code method
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes all seven members in the order Equals checks them.
        HashCode hashCode = default(HashCode);
        hashCode.Add(TimeCodeSegmentCount);
        hashCode.Add(Resolution);
        hashCode.Add(FrameRate);
        hashCode.Add(CreationTimeUTC);
        hashCode.Add(VendorTimeCode);
        hashCode.Add(VendorKey);
        hashCode.Add(IsValid);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// IEquatable<T> implementation (for performance)
    /// </summary>
    public bool Equals(QuamemexTimeCode other)
    {
        if (other == null)
            return false;

        if (object.ReferenceEquals(this, other))
            return true;

        unchecked
        {
            // Numbers are checked before the vendor strings. For example, two codes that differ
            // only in FrameRate, 25 against 30, return false at the third check without reading
            // either string.
            if (TimeCodeSegmentCount.Equals(other.TimeCodeSegmentCount) == false) return false;
            if (Resolution.Equals(other.Resolution) == false) return false;
            if (FrameRate.Equals(other.FrameRate) == false) return false;
            if (CreationTimeUTC.Equals(other.CreationTimeUTC) == false) return false;
            // The vendor strings are compared ordinally through this side's Equals, so they must
            // be non-null on this instance.
            if (VendorTimeCode.Equals(other.VendorTimeCode) == false) return false;
            if (VendorKey.Equals(other.VendorKey) == false) return false;
            if (IsValid.Equals(other.IsValid) == false) return false;
        }
        return true;
    }

    /// <summary>
    /// Equals override for all ref-type /w correct null checks
    /// </summary>
    public override bool Equals(object obj)
    {
        // Returns false for null or for any object that is not a QuamemexTimeCode.
        return Equals(obj as QuamemexTimeCode);
    }

    #endregion

    #region members


    #region Segment count
    /// <summary>Count of timecode segments.</summary>

    private int _TimeCodeSegmentCount = 0;

    public int TimeCodeSegmentCount
    {
        get
        {
            return _TimeCodeSegmentCount;
        }
        set
        {
            _TimeCodeSegmentCount = value;
        }
    }
    #endregion
    
    #region Resolution
    /// <summary>Timecode resolution time.</summary>

    private uint _Resolution = 0U;

    /// <summary>
    /// Unsigned, so the smallest value is 0; no unit is set by this class.
    /// </summary>
    public uint Resolution
    {
        get
        {
            return _Resolution;
        }
        set
        {
            _Resolution = value;
        }
    }
    #endregion
    
    #region Frame rate
    /// <summary>Frame rate.</summary>

    private uint _FrameRate = 0U;

    public uint FrameRate
    {
        get
        {
            return _FrameRate;
        }
        set
        {
            _FrameRate = value;
        }
    }
    #endregion
    
    #region Creation Time (UTC)
    /// <summary>Creation time (UTC).</summary>

    private long _CreationTimeUTC = 0L;

    public long CreationTimeUTC
    {
        get
        {
            return _CreationTimeUTC;
        }
        set
        {
            _CreationTimeUTC = value;
        }
    }
    #endregion
    
    #region Vendor timecode
    /// <summary>Vendor timecode information.</summary>

    private String _VendorTimeCode = String.Empty;

    /// <summary>
    /// Both vendor strings carry a declared bound of 20, and longer text is stored unchanged by the
    /// setter.
    /// </summary>
    [BoundAttribute(20)]
    public String VendorTimeCode
    {
        get
        {
            return _VendorTimeCode;
        }
        set
        {
            _VendorTimeCode = value;
        }
    }
    #endregion
    
    #region Key
    /// <summary>Key.</summary>

    private String _VendorKey = String.Empty;

    [BoundAttribute(20)]
    public String VendorKey
    {
        get
        {
            return _VendorKey;
        }
        set
        {
            _VendorKey = value;
        }
    }
    #endregion

    #region Is valid
    /// <summary>Are values valid</summary>

    private bool _IsValid = false;

    /// <summary>
    /// A default instance is invalid until this is set to true.
    /// </summary>
    public bool IsValid
    {
        get
        {
            return _IsValid;
        }
        set
        {
            _IsValid = value;
        }
    }
    #endregion
    #endregion
    
    /// <summary>returns the content as string.</summary>
    public override string ToString()
    {
        // Formatting is delegated to QuamemexTimeCodeSupport.Instance.
        return QuamemexTimeCodeSupport.Instance.ToString(this);
    }
}



/// <summary>
/// Has the same layout as QuamemexTimeCode, except that it carries TimeToLife instead of IsValid.
/// The two types never compare equal to each other, because Equals requires the exact type.
/// </summary>
public class QuamemexTimeCodes 
:
    IDataTransportType,
    ICloneable,
    IEquatable<QuamemexTimeCodes>
{

    #region constructors

    /// <summary>
    /// The default instance has all numbers 0, TimeToLife included, and both vendor strings empty.
    /// </summary>
    public QuamemexTimeCodes()
    {
    }

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    public QuamemexTimeCodes(
        int TimeCodeSegmentCount, 
        uint Resolution, 
        uint FrameRate, 
        long CreationTimeUTC, 
        uint TimeToLife, 
        String VendorTimeCode, 
        String VendorKey
        )
    {
        // TimeToLife comes right after CreationTimeUTC and before the vendor strings, so the
        // parameter order differs from QuamemexTimeCode's constructor and positional calls must
        // follow this order.
        this.TimeCodeSegmentCount = TimeCodeSegmentCount;
        this.Resolution = Resolution;
        this.FrameRate = FrameRate;
        this.CreationTimeUTC = CreationTimeUTC;
        this.TimeToLife = TimeToLife;
        this.VendorTimeCode = VendorTimeCode;
        this.VendorKey = VendorKey;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public QuamemexTimeCodes(QuamemexTimeCodes other)
    {
        // A null source returns at once, so every member keeps its initializer.
        if (other == null)
            return;

        unchecked
        {
            TimeCodeSegmentCount = other.TimeCodeSegmentCount;
            Resolution = other.Resolution;
            FrameRate = other.FrameRate;
            CreationTimeUTC = other.CreationTimeUTC;
            TimeToLife = other.TimeToLife;
            VendorTimeCode = other.VendorTimeCode;
            VendorKey = other.VendorKey;
        }
    }

    #endregion

    #region cloning

    /// <summary>
    /// Clone method
    /// </summary>
    public object Clone()
    {
        return new QuamemexTimeCodes(this);
    }

    #endregion

    #region equality

    /// <summary>
    /// Hash code method
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes all seven members, with TimeToLife fifth, in the order Equals checks them.
        HashCode hashCode = default(HashCode);
        hashCode.Add(TimeCodeSegmentCount);
        hashCode.Add(Resolution);
        hashCode.Add(FrameRate);
        hashCode.Add(CreationTimeUTC);
        hashCode.Add(TimeToLife);
        hashCode.Add(VendorTimeCode);
        hashCode.Add(VendorKey);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// IEquatable<T> implementation (for performance)
    /// </summary>
    public bool Equals(QuamemexTimeCodes other)
    {
        if (other == null)
            return false;

        if (object.ReferenceEquals(this, other))
            return true;

        unchecked
        {
            if (TimeCodeSegmentCount.Equals(other.TimeCodeSegmentCount) == false) return false;
            if (Resolution.Equals(other.Resolution) == false) return false;
            if (FrameRate.Equals(other.FrameRate) == false) return false;
            if (CreationTimeUTC.Equals(other.CreationTimeUTC) == false) return false;
            // TimeToLife takes part in equality, so the same time code with TimeToLife 5 and with
            // TimeToLife 6 gives two distinct values.
            if (TimeToLife.Equals(other.TimeToLife) == false) return false;
            // The vendor strings are compared ordinally through this side's Equals, so they must
            // be non-null on this instance.
            if (VendorTimeCode.Equals(other.VendorTimeCode) == false) return false;
            if (VendorKey.Equals(other.VendorKey) == false) return false;
        }
        return true;
    }

    /// <summary>
    /// Equals override for all ref-type /w correct null checks
    /// </summary>
    public override bool Equals(object obj)
    {
        // Returns false for null or for any object that is not a QuamemexTimeCodes.
        return Equals(obj as QuamemexTimeCodes);
    }

    #endregion

    #region members


    #region Segment count
    /// <summary>Count of timecode segments.</summary>

    private int _TimeCodeSegmentCount = 0;

    public int TimeCodeSegmentCount
    {
        get
        {
            return _TimeCodeSegmentCount;
        }
        set
        {
            _TimeCodeSegmentCount = value;
        }
    }
    #endregion
    
    #region Resolution
    /// <summary>Timecode resolution time.</summary>

    private uint _Resolution = 0U;

    public uint Resolution
    {
        get
        {
            return _Resolution;
        }
        set
        {
            _Resolution = value;
        }
    }
    #endregion
    
    #region Frame rate
    /// <summary>Frame rate.</summary>

    private uint _FrameRate = 0U;

    public uint FrameRate
    {
        get
        {
            return _FrameRate;
        }
        set
        {
            _FrameRate = value;
        }
    }
    #endregion
    
    #region Creation Time (UTC)
    /// <summary>Creation time (UTC).</summary>

    private long _CreationTimeUTC = 0L;

    public long CreationTimeUTC
    {
        get
        {
            return _CreationTimeUTC;
        }
        set
        {
            _CreationTimeUTC = value;
        }
    }
    #endregion
    
    #region Time to life
    /// <summary>Time to life.</summary>

    private uint _TimeToLife = 0U;

    /// <summary>
    /// Unsigned, so casting a signed -1 into it in an unchecked context stores 4294967295.
    /// </summary>
    public uint TimeToLife
    {
        get
        {
            return _TimeToLife;
        }
        set
        {
            _TimeToLife = value;
        }
    }
    #endregion
    
    #region Vendor timecode
    /// <summary>Vendor timecode information.</summary>

    private String _VendorTimeCode = String.Empty;

    [BoundAttribute(20)]
    public String VendorTimeCode
    {
        get
        {
            return _VendorTimeCode;
        }
        set
        {
            _VendorTimeCode = value;
        }
    }
    #endregion
    
    #region Key
    /// <summary>Key.</summary>

    private String _VendorKey = String.Empty;

    [BoundAttribute(20)]
    public String VendorKey
    {
        get
        {
            return _VendorKey;
        }
        set
        {
            _VendorKey = value;
        }
    }
    #endregion
    #endregion
    
    /// <summary>returns the content as string.</summary>
    public override string ToString()
    {
        // Formatting is delegated to QuamemexTimeCodesSupport.Instance.
        return QuamemexTimeCodesSupport.Instance.ToString(this);
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MarkerCodeKind. The static Instance is created during type initialization, and
/// the constructor gives the base a new plugin and a Lazy that calls CreateDynamicType(true) only
/// when its Value is first read.
/// </summary>
public class MarkerCodeKindSupport
    : Renlarex.Dds.Topics.TypeSupport<MarkerCodeKind>
{


    /// <summary>
    /// Use Instance, which is the object the factory returns, rather than calling new, because a
    /// separate instance would hold its own plugin and its own lazy dynamic type.
    /// </summary>
    public static MarkerCodeKindSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MarkerCodeKindSupport, MarkerCodeKind>();

    /// <summary>
    /// A Lazy built from a delegate uses the default thread-safe mode, so concurrent first reads
    /// still run CreateDynamicType only once per support instance.
    /// </summary>
    public MarkerCodeKindSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MarkerCodeKindPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MarkerCodeKindPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MarkerTypeKind, built the same way: a factory-made static Instance, a plugin
/// and a lazily created dynamic type.
/// </summary>
public class MarkerTypeKindSupport
    : Renlarex.Dds.Topics.TypeSupport<MarkerTypeKind>
{


    public static MarkerTypeKindSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MarkerTypeKindSupport, MarkerTypeKind>();

    /// <summary>
    /// The plugin is created at once, while the dynamic type waits until the base reads the Lazy.
    /// </summary>
    public MarkerTypeKindSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MarkerTypeKindPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MarkerTypeKindPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for ParticipantTypeKind, with a factory-made static Instance.
/// </summary>
public class ParticipantTypeKindSupport
    : Renlarex.Dds.Topics.TypeSupport<ParticipantTypeKind>
{


    public static ParticipantTypeKindSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantTypeKindSupport, ParticipantTypeKind>();

    /// <summary>
    /// Pairs a new ParticipantTypeKindPlugin with a deferred CreateDynamicType(true) call.
    /// </summary>
    public ParticipantTypeKindSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.ParticipantTypeKindPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.ParticipantTypeKindPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for DataContractConfiguration.
/// </summary>
public class DataContractConfigurationSupport
    : Renlarex.Dds.Topics.TypeSupport<DataContractConfiguration>
{


    /// <summary>
    /// Created once, when this class is first used, through the service environment's type-support
    /// factory.
    /// </summary>
    public static DataContractConfigurationSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataContractConfigurationSupport, DataContractConfiguration>();

    public DataContractConfigurationSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.DataContractConfigurationPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.DataContractConfigurationPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for Heartbeat, built like the other support classes.
/// </summary>
public class HeartbeatSupport
    : Renlarex.Dds.Topics.TypeSupport<Heartbeat>
{


    public static HeartbeatSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<HeartbeatSupport, Heartbeat>();

    /// <summary>
    /// The dynamic type is built only on first use of the Lazy, not when this constructor runs.
    /// </summary>
    public HeartbeatSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.HeartbeatPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.HeartbeatPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for RealTime, with a factory-made static Instance.
/// </summary>
public class RealTimeSupport
    : Renlarex.Dds.Topics.TypeSupport<RealTime>
{


    public static RealTimeSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RealTimeSupport, RealTime>();

    public RealTimeSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.RealTimePlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.RealTimePlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for Marker, with a plugin and a lazily built dynamic type.
/// </summary>
public class MarkerSupport
    : Renlarex.Dds.Topics.TypeSupport<Marker>
{


    public static MarkerSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MarkerSupport, Marker>();

    public MarkerSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MarkerPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MarkerPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MonitoringEndpoint.
/// </summary>
public class MonitoringEndpointSupport
    : Renlarex.Dds.Topics.TypeSupport<MonitoringEndpoint>
{


    public static MonitoringEndpointSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointSupport, MonitoringEndpoint>();

    /// <summary>
    /// Hands the base a new MonitoringEndpointPlugin and defers CreateDynamicType(true) until the
    /// Lazy is read.
    /// </summary>
    public MonitoringEndpointSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MonitoringEndpointBusDetails.
/// </summary>
public class MonitoringEndpointBusDetailsSupport
    : Renlarex.Dds.Topics.TypeSupport<MonitoringEndpointBusDetails>
{


    public static MonitoringEndpointBusDetailsSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointBusDetailsSupport, MonitoringEndpointBusDetails>();

    public MonitoringEndpointBusDetailsSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointBusDetailsPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointBusDetailsPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MonitoringEndpointBusStatistics.
/// </summary>
public class MonitoringEndpointBusStatisticsSupport
    : Renlarex.Dds.Topics.TypeSupport<MonitoringEndpointBusStatistics>
{


    /// <summary>
    /// The factory is reached through ServiceEnvironment.Instance, so that environment must be
    /// available when this class is first used.
    /// </summary>
    public static MonitoringEndpointBusStatisticsSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointBusStatisticsSupport, MonitoringEndpointBusStatistics>();

    public MonitoringEndpointBusStatisticsSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointBusStatisticsPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointBusStatisticsPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MonitoringEndpointEnvironmentDetails.
/// </summary>
public class MonitoringEndpointEnvironmentDetailsSupport
    : Renlarex.Dds.Topics.TypeSupport<MonitoringEndpointEnvironmentDetails>
{


    public static MonitoringEndpointEnvironmentDetailsSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointEnvironmentDetailsSupport, MonitoringEndpointEnvironmentDetails>();

    public MonitoringEndpointEnvironmentDetailsSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointEnvironmentDetailsPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointEnvironmentDetailsPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MonitoringEndpointProcessDetails.
/// </summary>
public class MonitoringEndpointProcessDetailsSupport
    : Renlarex.Dds.Topics.TypeSupport<MonitoringEndpointProcessDetails>
{


    public static MonitoringEndpointProcessDetailsSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointProcessDetailsSupport, MonitoringEndpointProcessDetails>();

    public MonitoringEndpointProcessDetailsSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointProcessDetailsPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointProcessDetailsPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MonitoringEndpointTransmissionStatistic.
/// </summary>
public class MonitoringEndpointTransmissionStatisticSupport
    : Renlarex.Dds.Topics.TypeSupport<MonitoringEndpointTransmissionStatistic>
{


    public static MonitoringEndpointTransmissionStatisticSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointTransmissionStatisticSupport, MonitoringEndpointTransmissionStatistic>();

    public MonitoringEndpointTransmissionStatisticSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointTransmissionStatisticPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointTransmissionStatisticPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for MonitoringEndpointUsedTopic.
/// </summary>
public class MonitoringEndpointUsedTopicSupport
    : Renlarex.Dds.Topics.TypeSupport<MonitoringEndpointUsedTopic>
{


    public static MonitoringEndpointUsedTopicSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointUsedTopicSupport, MonitoringEndpointUsedTopic>();

    public MonitoringEndpointUsedTopicSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointUsedTopicPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointUsedTopicPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for StateInfo, with a factory-made static Instance.
/// </summary>
public class StateInfoSupport
    : Renlarex.Dds.Topics.TypeSupport<StateInfo>
{


    public static StateInfoSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StateInfoSupport, StateInfo>();

    public StateInfoSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.StateInfoPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.StateInfoPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for ParticipantConfiguration.
/// </summary>
public class ParticipantConfigurationSupport
    : Renlarex.Dds.Topics.TypeSupport<ParticipantConfiguration>
{


    public static ParticipantConfigurationSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantConfigurationSupport, ParticipantConfiguration>();

    /// <summary>
    /// The plugin instance belongs to this support object, and the dynamic type is created lazily
    /// from the plugin's static method.
    /// </summary>
    public ParticipantConfigurationSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.ParticipantConfigurationPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.ParticipantConfigurationPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for ParticipantHeartbeat.
/// </summary>
public class ParticipantHeartbeatSupport
    : Renlarex.Dds.Topics.TypeSupport<ParticipantHeartbeat>
{


    public static ParticipantHeartbeatSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantHeartbeatSupport, ParticipantHeartbeat>();

    public ParticipantHeartbeatSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.ParticipantHeartbeatPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.ParticipantHeartbeatPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for Ping, built like the other support classes.
/// </summary>
public class PingSupport
    : Renlarex.Dds.Topics.TypeSupport<Ping>
{


    public static PingSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PingSupport, Ping>();

    public PingSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.PingPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.PingPlugin.CreateDynamicType(true)))

    {
    }
}
}

namespace DradeZa.Feed.DataModel
{
/// <summary>
/// Type support for Pong, with its own factory-made Instance, plugin and lazy dynamic type.
/// </summary>
public class PongSupport
    : Renlarex.Dds.Topics.TypeSupport<Pong>
{


    public static PongSupport Instance { get; } =
        Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PongSupport, Pong>();

    /// <summary>
    /// As in every support class here, CreateDynamicType(true) runs only when the base first reads
    /// the Lazy's Value.
    /// </summary>
    public PongSupport()
        : base(new DradeZa.Feed.DataModel.Implementation.PongPlugin(), new Lazy<Renlarex.Types.Dynamic.DynamicType>(
            () => DradeZa.Feed.DataModel.Implementation.PongPlugin.CreateDynamicType(true)))

    {
    }
}
}
