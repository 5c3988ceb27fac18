/*
 * Converts ParticipantConfiguration samples between their managed form and a native struct layout,
 * and describes that layout as an appendable dynamic type with sixteen members.
 * ParticipantConfigurationUnmanaged holds the native copy. Initialize sets its bounds and
 * defaults, ToNative fills it from a sample, FromNative reads it back into a sample, and Destroy
 * releases what it owns. StfTime, time code, topic, data contract and remote command channel
 * values are passed on to their own unmanaged structs. ParticipantConfigurationPlugin binds the
 * managed type, the unmanaged struct and the dynamic type from CreateDynamicType under one type
 * name.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Infrastructure;
using Renlarex.Dds.Core.Topic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Interop.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.DataModel.Implementation
{
/// <summary>
/// Native mirror of a ParticipantConfiguration. Its fields are declared in the same order as member
/// ids 0 to 15 in CreateDynamicType.
/// </summary>
public struct ParticipantConfigurationUnmanaged :
    INativeTopicType<
        ParticipantConfiguration >
{
    private StfTimeUnmanaged StfTime;
    private QuamemexTimeCodeUnmanaged TimeCode;
    private int DomainId;
    private int FailoverStratum;
    /// <summary>
    /// This is the only member whose last StructMember flag is true. It is written with
    /// ToNativeOptional and read with FromNativeOptional, not the plain string calls.
    /// </summary>
    private NativeString FailoverGroupName;
    private NativeString ParticipantName;
    private NativeStringSeq Partitions;
    private NativeSeq TopicConfigurations;
    private NativeSeq DataContractConfigurations;
    /// <summary>
    /// Key member. It is the only field ToNative and FromNative still handle when keysOnly is true.
    /// </summary>
    private NativeString Id;
    private NativeString EventCode;
    private NativeString SportCode;
    private int Environment;
    private ParticipantTypeKind ParticipantType;
    private NativeString DisciplineCode;
    private NativeSeq RemoteCommandConfiguration;

    /// <summary>
    /// FailoverGroupName, the nested time structs and the three struct sequences are handled in
    /// both modes, and optionalsOnly is forwarded to the nested ones. The required strings and
    /// Partitions are released only when optionalsOnly is false. The int and enum fields own
    /// nothing to release.
    /// </summary>
    public void Destroy( bool optionalsOnly )
    {
        StfTime.Destroy( optionalsOnly );
        TimeCode.Destroy( optionalsOnly );
        FailoverGroupName.Destroy();
        TopicConfigurations.Destroy< TopicConfiguration, TopicConfigurationUnmanaged >( optionalsOnly );
        DataContractConfigurations.Destroy< DataContractConfiguration, DataContractConfigurationUnmanaged >( optionalsOnly );
        RemoteCommandConfiguration.Destroy< RemoteCommandChannelConfiguration, RemoteCommandChannelConfigurationUnmanaged >( optionalsOnly );

        // Everything after this point is a required member, so an optionals-only pass stops here.
        if ( optionalsOnly )
        {
            return;
        }

        ParticipantName.Destroy();
        Partitions.Destroy();
        Id.Destroy();
        EventCode.Destroy();
        SportCode.Destroy();
        DisciplineCode.Destroy();
    }

    /// <summary>
    /// Copies the native values into an existing sample. Id is read first, so a keys-only read
    /// returns right after it and leaves every other property of the sample as it was.
    /// </summary>
    public void FromNative( ParticipantConfiguration sample, bool keysOnly = false )
    {
        sample.Id = Id.FromNative();
        if ( keysOnly )
        {
            return;
        }

        // The nested time values are written into the sample's existing StfTime and TimeCode
        // objects rather than replacing them.
        StfTime.FromNative( sample.StfTime, keysOnly );
        TimeCode.FromNative( sample.TimeCode, keysOnly );
        sample.DomainId = DomainId;
        sample.FailoverStratum = FailoverStratum;
        // Read through the optional path, which pairs with ToNativeOptional in ToNative.
        sample.FailoverGroupName = FailoverGroupName.FromNativeOptional();
        sample.ParticipantName = ParticipantName.FromNative();
        // Partitions and the three sequences fill the sample's existing collections. The element
        // conversions pass false rather than keysOnly, so nested elements are always read in full.
        Partitions.FromNative( sample.Partitions );
        TopicConfigurations.FromNative< TopicConfiguration, TopicConfigurationUnmanaged >( sample.TopicConfigurations, false );
        DataContractConfigurations.FromNative< DataContractConfiguration, DataContractConfigurationUnmanaged >( sample.DataContractConfigurations, false );
        sample.EventCode = EventCode.FromNative();
        sample.SportCode = SportCode.FromNative();
        sample.Environment = Environment;
        sample.ParticipantType = ParticipantType;
        sample.DisciplineCode = DisciplineCode.FromNative();
        RemoteCommandConfiguration.FromNative< RemoteCommandChannelConfiguration, RemoteCommandChannelConfigurationUnmanaged >( sample.RemoteCommandConfiguration, false );
    }

    /// <summary>
    /// Sets each listed field to its starting value and its string or sequence bound. The bounds
    /// repeat those in CreateDynamicType and ToNative, for example 255 for ParticipantName and 16
    /// for the code strings, so the three places must change together. allocateMemory is forwarded
    /// to each string and sequence, and allocatePointers only to the two nested time structs.
    /// </summary>
    public void Initialize( bool allocatePointers = true, bool allocateMemory = true )
    {
        StfTime.Initialize( allocatePointers, allocateMemory );
        TimeCode.Initialize( allocatePointers, allocateMemory );
        DomainId = 0;
        FailoverStratum = 0;
        ParticipantName.Initialize(255, allocateMemory);
        // Up to 32 partition strings of at most 255 characters each. The second count equals the
        // sequence bound of 32 in CreateDynamicType.
        Partitions.Initialize( 32, 32, 255, allocateMemory );
        // Starts empty and is bounded only by Int32.MaxValue, the same bound the dynamic type
        // declares.
        TopicConfigurations.Initialize< TopicConfiguration, TopicConfigurationUnmanaged >( 0, Int32.MaxValue, allocateMemory );
        DataContractConfigurations.Initialize< DataContractConfiguration, DataContractConfigurationUnmanaged >( 64, 64, allocateMemory );
        Id.Initialize(128, allocateMemory);
        EventCode.Initialize(16, allocateMemory);
        SportCode.Initialize(16, allocateMemory);
        Environment = 0;
        // UNDEFINED stays in place until ToNative writes the sample's value.
        ParticipantType = ParticipantTypeKind.UNDEFINED;
        DisciplineCode.Initialize(16, allocateMemory);
        RemoteCommandConfiguration.Initialize< RemoteCommandChannelConfiguration, RemoteCommandChannelConfigurationUnmanaged >( 64, 64, allocateMemory );
    }

    /// <summary>
    /// Each required string is checked for null right before it is written, and a null throws
    /// ArgumentNullException naming that member. Members written before the failing check are
    /// already in native form. For example, a null EventCode throws after Id through
    /// DataContractConfigurations have been set.
    /// </summary>
    public void ToNative( ParticipantConfiguration sample, bool keysOnly = false )
    {
        // Id is checked and written first because it is the key. With keysOnly, the method returns
        // right after it.
        if( sample.Id == null ) throw new ArgumentNullException( "Id", "Non-optional string Id cannot be null." );
        Id.ToNative(sample.Id, 128);
        if ( keysOnly )
        {
            return;
        }

        StfTime.ToNative( sample.StfTime, keysOnly );
        TimeCode.ToNative( sample.TimeCode, keysOnly );
        DomainId = sample.DomainId;
        FailoverStratum = sample.FailoverStratum;
        // No null check is made here. The value goes through ToNativeOptional with the same 255
        // bound as ParticipantName.
        FailoverGroupName.ToNativeOptional( sample.FailoverGroupName, 255 );
        if( sample.ParticipantName == null ) throw new ArgumentNullException( "ParticipantName", "Non-optional string ParticipantName cannot be null." );
        ParticipantName.ToNative(sample.ParticipantName, 255);
        Partitions.ToNative( sample.Partitions, 255 );
        // false is passed rather than keysOnly, so nested elements are always written in full.
        TopicConfigurations.ToNative< TopicConfiguration, TopicConfigurationUnmanaged >( sample.TopicConfigurations, false );
        DataContractConfigurations.ToNative< DataContractConfiguration, DataContractConfigurationUnmanaged >( sample.DataContractConfigurations, false );
        if( sample.EventCode == null ) throw new ArgumentNullException( "EventCode", "Non-optional string EventCode cannot be null." );
        EventCode.ToNative(sample.EventCode, 16);
        if( sample.SportCode == null ) throw new ArgumentNullException( "SportCode", "Non-optional string SportCode cannot be null." );
        SportCode.ToNative(sample.SportCode, 16);
        Environment = sample.Environment;
        ParticipantType = sample.ParticipantType;
        if( sample.DisciplineCode == null ) throw new ArgumentNullException( "DisciplineCode", "Non-optional string DisciplineCode cannot be null." );
        DisciplineCode.ToNative(sample.DisciplineCode, 16);
        RemoteCommandConfiguration.ToNative< RemoteCommandChannelConfiguration, RemoteCommandChannelConfigurationUnmanaged >( sample.RemoteCommandConfiguration, false );
    }
}

/// <summary>
/// Registers ParticipantConfiguration with the interpreted type-plugin base, paired with
/// ParticipantConfigurationUnmanaged as its native layout.
/// </summary>
internal class ParticipantConfigurationPlugin :
    InterpretedTypePlugin<
        ParticipantConfiguration,
        ParticipantConfigurationUnmanaged >
{
    /// <summary>
    /// Passes the managed type name, true, and the dynamic type built with isPublic false. The
    /// Ping, Pong and heartbeat plugins also pass true, while the StfTime, StateInfo and remote
    /// command channel plugins pass false.
    /// </summary>
    internal ParticipantConfigurationPlugin() :
        base( "global::DradeZa.Feed.DataModel.ParticipantConfiguration", true, CreateDynamicType( false ) )
    { }

    /// <summary>
    /// isPublic selects the type factory and is forwarded to every nested GetDynamicTypeInternal
    /// call, so the nested types follow the same choice.
    /// </summary>
    public static DynamicType CreateDynamicType( bool isPublic = true )
    {
        DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory( isPublic );
        TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // Member ids 0 to 15 follow the field order of ParticipantConfigurationUnmanaged. Of the
        // three trailing flags, the second is true only for Id, the key, and the third only for
        // FailoverGroupName, the optional string.
        StructMember[ ] members = {
new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
new StructMember("DomainId", (DynamicType)typeFactory.GetPrimitiveType<int>(), 2, false, false, false),
new StructMember("FailoverStratum", (DynamicType)typeFactory.GetPrimitiveType<int>(), 3, false, false, false),
new StructMember("FailoverGroupName", (DynamicType)typeFactory.CreateString(255), 4, false, false, true),
new StructMember("ParticipantName", (DynamicType)typeFactory.CreateString(255), 5, false, false, false),
new StructMember("Partitions", (DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo( typeFactory, (DynamicType)typeFactory.CreateString(255), 32), 6, false, false, false),
new StructMember("TopicConfigurations", (DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo( typeFactory, TopicConfigurationSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 7, false, false, false),
new StructMember("DataContractConfigurations", (DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo( typeFactory, DataContractConfigurationSupport.Instance.GetDynamicTypeInternal(isPublic), 64), 8, false, false, false),
new StructMember("Id", (DynamicType)typeFactory.CreateString(128), 9, false, true, false),
new StructMember("EventCode", (DynamicType)typeFactory.CreateString(16), 10, false, false, false),
new StructMember("SportCode", (DynamicType)typeFactory.CreateString(16), 11, false, false, false),
new StructMember("Environment", (DynamicType)typeFactory.GetPrimitiveType<int>(), 12, false, false, false),
new StructMember("ParticipantType", ParticipantTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 13, false, false, false),
new StructMember("DisciplineCode", (DynamicType)typeFactory.CreateString(16), 14, false, false, false),
new StructMember("RemoteCommandConfiguration", (DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo( typeFactory, RemoteCommandChannelConfigurationSupport.Instance.GetDynamicTypeInternal(isPublic), 64), 15, false, false, false),
};

        // Appendable extensibility, as defined by DDS XTypes, allows members to be added at the
        // end of the type compatibly. This name uses :: scoping, while the plugin constructor
        // passes the global:: C# name.
        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<ParticipantConfigurationUnmanaged>(
            typeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName(
                "DradeZa::Feed::DataModel::ParticipantConfiguration").AddMembers(members));

        return type;
    }
}
}
