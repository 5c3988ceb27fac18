/*
 * Converts ParticipantHeartbeat samples between managed and native form and describes the type as
 * an appendable struct with four members. ParticipantHeartbeatUnmanaged holds the native copy
 * through Initialize, ToNative, FromNative and Destroy. Id is the single key, the two time values
 * are passed to their own structs, and LastSend is a required 255-character string.
 * ParticipantHeartbeatPlugin binds the managed type, the struct and the dynamic type.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Interop.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.DataModel.Implementation
{
public struct ParticipantHeartbeatUnmanaged :
    INativeTopicType<
        ParticipantHeartbeat >
{
    private StfTimeUnmanaged StfTime;
    private QuamemexTimeCodeUnmanaged TimeCode;
    private NativeString Id;
    private NativeString LastSend;

    /// <summary>
    /// The nested time structs receive optionalsOnly. The two required strings are released only in
    /// a full destroy.
    /// </summary>
    public void Destroy( bool optionalsOnly )
    {
        StfTime.Destroy( optionalsOnly );
        TimeCode.Destroy( optionalsOnly );

        if ( optionalsOnly )
        {
            return;
        }

        Id.Destroy();
        LastSend.Destroy();
    }

    /// <summary>
    /// Id is read first, so a keys-only read stops after it and leaves the time values and LastSend
    /// of the sample unchanged.
    /// </summary>
    public void FromNative( ParticipantHeartbeat sample, bool keysOnly = false )
    {
        sample.Id = Id.FromNative();
        if ( keysOnly )
        {
            return;
        }

        StfTime.FromNative( sample.StfTime, keysOnly );
        TimeCode.FromNative( sample.TimeCode, keysOnly );
        sample.LastSend = LastSend.FromNative();
    }

    public void Initialize( bool allocatePointers = true, bool allocateMemory = true )
    {
        StfTime.Initialize( allocatePointers, allocateMemory );
        TimeCode.Initialize( allocatePointers, allocateMemory );
        // The bounds 128 and 255 match the string lengths declared in CreateDynamicType and used
        // in ToNative.
        Id.Initialize(128, allocateMemory);
        LastSend.Initialize(255, allocateMemory);
    }

    /// <summary>
    /// A null Id or LastSend throws ArgumentNullException. LastSend is checked last, so a null
    /// there throws after Id and both time values have already been written.
    /// </summary>
    public void ToNative( ParticipantHeartbeat sample, bool keysOnly = false )
    {
        if( sample.Id == null ) throw new ArgumentNullException( "Id", "Non-optional string Id cannot be null." );
        Id.ToNative(sample.Id, 128);
        if ( keysOnly )
        {
            return;
        }

        StfTime.ToNative( sample.StfTime, keysOnly );
        TimeCode.ToNative( sample.TimeCode, keysOnly );
        if( sample.LastSend == null ) throw new ArgumentNullException( "LastSend", "Non-optional string LastSend cannot be null." );
        LastSend.ToNative(sample.LastSend, 255);
    }
}

internal class ParticipantHeartbeatPlugin :
    InterpretedTypePlugin<
        ParticipantHeartbeat,
        ParticipantHeartbeatUnmanaged >
{
    internal ParticipantHeartbeatPlugin() :
        base( "global::DradeZa.Feed.DataModel.ParticipantHeartbeat", true, CreateDynamicType( false ) )
    { }

    public static DynamicType CreateDynamicType( bool isPublic = true )
    {
        DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory( isPublic );
        TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // Only Id carries the key flag, and it is the member handled before the keysOnly return.
        StructMember[ ] members = {
new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
new StructMember("Id", (DynamicType)typeFactory.CreateString(128), 2, false, true, false),
new StructMember("LastSend", (DynamicType)typeFactory.CreateString(255), 3, false, false, false),
};

        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<ParticipantHeartbeatUnmanaged>(
            typeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName(
                "DradeZa::Feed::DataModel::ParticipantHeartbeat").AddMembers(members));

        return type;
    }
}
}
