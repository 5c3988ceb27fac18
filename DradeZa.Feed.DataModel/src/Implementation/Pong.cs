/*
 * Converts Pong samples between managed and native form and describes Pong as an appendable struct
 * of seven members. Compared with Ping, it adds TargetId as a third key and two 64-bit values,
 * PingSendTime and PingReceptionTime. All three key strings are handled before the keysOnly
 * return. The time structs and the two longs are handled only in a full conversion. PongPlugin
 * binds Pong, PongUnmanaged and the dynamic type.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Interop.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.DataModel.Implementation
{
public struct PongUnmanaged :
    INativeTopicType<
        Pong >
{
    private StfTimeUnmanaged StfTime;
    private QuamemexTimeCodeUnmanaged TimeCode;
    private NativeString SourceId;
    private NativeString MessageId;
    private NativeString TargetId;
    /// <summary>
    /// Copied unchanged in both directions, with no conversion in this struct.
    /// </summary>
    private long PingSendTime;
    private long PingReceptionTime;

    /// <summary>
    /// Among the direct fields, only the three strings own native memory. The two longs need no
    /// release.
    /// </summary>
    public void Destroy( bool optionalsOnly )
    {
        StfTime.Destroy( optionalsOnly );
        TimeCode.Destroy( optionalsOnly );

        if ( optionalsOnly )
        {
            return;
        }

        SourceId.Destroy();
        MessageId.Destroy();
        TargetId.Destroy();
    }

    /// <summary>
    /// The three keys are read before the keysOnly check, so a keys-only read leaves the sample's
    /// PingSendTime, PingReceptionTime and time values as they were.
    /// </summary>
    public void FromNative( Pong sample, bool keysOnly = false )
    {
        sample.SourceId = SourceId.FromNative();
        sample.MessageId = MessageId.FromNative();
        sample.TargetId = TargetId.FromNative();
        if ( keysOnly )
        {
            return;
        }

        StfTime.FromNative( sample.StfTime, keysOnly );
        TimeCode.FromNative( sample.TimeCode, keysOnly );
        sample.PingSendTime = PingSendTime;
        sample.PingReceptionTime = PingReceptionTime;
    }

    /// <summary>
    /// Both longs start at 0. The string bounds are 128 for SourceId, 64 for MessageId and 128 for
    /// TargetId, the same as in CreateDynamicType.
    /// </summary>
    public void Initialize( bool allocatePointers = true, bool allocateMemory = true )
    {
        StfTime.Initialize( allocatePointers, allocateMemory );
        TimeCode.Initialize( allocatePointers, allocateMemory );
        SourceId.Initialize(128, allocateMemory);
        MessageId.Initialize(64, allocateMemory);
        TargetId.Initialize(128, allocateMemory);
        PingSendTime = 0;
        PingReceptionTime = 0;
    }

    /// <summary>
    /// Keys are checked and written in the order SourceId, MessageId, TargetId. A null in a later
    /// key throws ArgumentNullException after the earlier ones are already written.
    /// </summary>
    public void ToNative( Pong sample, bool keysOnly = false )
    {
        if( sample.SourceId == null ) throw new ArgumentNullException( "SourceId", "Non-optional string SourceId cannot be null." );
        SourceId.ToNative(sample.SourceId, 128);
        if( sample.MessageId == null ) throw new ArgumentNullException( "MessageId", "Non-optional string MessageId cannot be null." );
        MessageId.ToNative(sample.MessageId, 64);
        if( sample.TargetId == null ) throw new ArgumentNullException( "TargetId", "Non-optional string TargetId cannot be null." );
        TargetId.ToNative(sample.TargetId, 128);
        if ( keysOnly )
        {
            return;
        }

        StfTime.ToNative( sample.StfTime, keysOnly );
        TimeCode.ToNative( sample.TimeCode, keysOnly );
        PingSendTime = sample.PingSendTime;
        PingReceptionTime = sample.PingReceptionTime;
    }
}

internal class PongPlugin :
    InterpretedTypePlugin<
        Pong,
        PongUnmanaged >
{
    internal PongPlugin() :
        base( "global::DradeZa.Feed.DataModel.Pong", true, CreateDynamicType( false ) )
    { }

    public static DynamicType CreateDynamicType( bool isPublic = true )
    {
        DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory( isPublic );
        TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // The key flag is set on the three strings. Ids 0 to 6 follow the struct's field order,
        // and the two long primitives match the long fields.
        StructMember[ ] members = {
new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
new StructMember("SourceId", (DynamicType)typeFactory.CreateString(128), 2, false, true, false),
new StructMember("MessageId", (DynamicType)typeFactory.CreateString(64), 3, false, true, false),
new StructMember("TargetId", (DynamicType)typeFactory.CreateString(128), 4, false, true, false),
new StructMember("PingSendTime", (DynamicType)typeFactory.GetPrimitiveType<long>(), 5, false, false, false),
new StructMember("PingReceptionTime", (DynamicType)typeFactory.GetPrimitiveType<long>(), 6, false, false, false),
};

        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<PongUnmanaged>(
            typeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName(
                "DradeZa::Feed::DataModel::Pong").AddMembers(members));

        return type;
    }
}
}
