/*
 * Converts Ping samples between managed and native form and describes Ping as an appendable struct
 * with two time members and two strings. Ping has two key members, SourceId and MessageId, and
 * both are handled before the keysOnly return in ToNative and FromNative. PingPlugin binds Ping,
 * PingUnmanaged and the dynamic type.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Interop.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.DataModel.Implementation
{
public struct PingUnmanaged :
    INativeTopicType<
        Ping >
{
    private StfTimeUnmanaged StfTime;
    private QuamemexTimeCodeUnmanaged TimeCode;
    private NativeString SourceId;
    private NativeString MessageId;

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
    }

    /// <summary>
    /// Both key strings are copied before the keysOnly check. The time values are copied only in a
    /// full read.
    /// </summary>
    public void FromNative( Ping sample, bool keysOnly = false )
    {
        sample.SourceId = SourceId.FromNative();
        sample.MessageId = MessageId.FromNative();
        if ( keysOnly )
        {
            return;
        }

        StfTime.FromNative( sample.StfTime, keysOnly );
        TimeCode.FromNative( sample.TimeCode, keysOnly );
    }

    public void Initialize( bool allocatePointers = true, bool allocateMemory = true )
    {
        StfTime.Initialize( allocatePointers, allocateMemory );
        TimeCode.Initialize( allocatePointers, allocateMemory );
        // SourceId is bounded at 128 characters and MessageId at 64, the same lengths used in
        // CreateDynamicType and ToNative.
        SourceId.Initialize(128, allocateMemory);
        MessageId.Initialize(64, allocateMemory);
    }

    /// <summary>
    /// Each key is null-checked just before it is written, so a null MessageId throws
    /// ArgumentNullException after SourceId has already been written.
    /// </summary>
    public void ToNative( Ping sample, bool keysOnly = false )
    {
        if( sample.SourceId == null ) throw new ArgumentNullException( "SourceId", "Non-optional string SourceId cannot be null." );
        SourceId.ToNative(sample.SourceId, 128);
        if( sample.MessageId == null ) throw new ArgumentNullException( "MessageId", "Non-optional string MessageId cannot be null." );
        MessageId.ToNative(sample.MessageId, 64);
        if ( keysOnly )
        {
            return;
        }

        StfTime.ToNative( sample.StfTime, keysOnly );
        TimeCode.ToNative( sample.TimeCode, keysOnly );
    }
}

internal class PingPlugin :
    InterpretedTypePlugin<
        Ping,
        PingUnmanaged >
{
    internal PingPlugin() :
        base( "global::DradeZa.Feed.DataModel.Ping", true, CreateDynamicType( false ) )
    { }

    public static DynamicType CreateDynamicType( bool isPublic = true )
    {
        DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory( isPublic );
        TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // The key flag is set on both SourceId and MessageId.
        StructMember[ ] members = {
new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
new StructMember("SourceId", (DynamicType)typeFactory.CreateString(128), 2, false, true, false),
new StructMember("MessageId", (DynamicType)typeFactory.CreateString(64), 3, false, true, false),
};

        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<PingUnmanaged>(
            typeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName(
                "DradeZa::Feed::DataModel::Ping").AddMembers(members));

        return type;
    }
}
}
