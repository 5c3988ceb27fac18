/*
 * Converts RemoteCommandChannelConfiguration values, the element type of
 * ParticipantConfiguration's RemoteCommandConfiguration sequence, between managed and native form,
 * and describes them as an appendable struct. The type has no key and no optional member. As a
 * result, keysOnly has no effect and an optionals-only Destroy releases nothing. Its plugin passes
 * false to the base constructor, as the StfTime and StateInfo plugins do.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Interop.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.DataModel.Implementation
{
public struct RemoteCommandChannelConfigurationUnmanaged :
    INativeTopicType<
        RemoteCommandChannelConfiguration >
{
    private NativeString ChannelName;
    private NativeString TopicName;
    /// <summary>
    /// Holds up to 64 strings, each bounded at 1024 characters.
    /// </summary>
    private NativeStringSeq AllowedPayloadTypes;
    private int MulticastGroup;
    private int TimeToLive;

    /// <summary>
    /// With no optional members, an optionals-only pass has nothing to release and returns at once.
    /// </summary>
    public void Destroy( bool optionalsOnly )
    {

        if ( optionalsOnly )
        {
            return;
        }

        ChannelName.Destroy();
        TopicName.Destroy();
        AllowedPayloadTypes.Destroy();
    }

    /// <summary>
    /// keysOnly is not consulted, and every member is copied, since none is flagged as a key.
    /// </summary>
    public void FromNative( RemoteCommandChannelConfiguration sample, bool keysOnly = false )
    {
        sample.ChannelName = ChannelName.FromNative();
        sample.TopicName = TopicName.FromNative();
        AllowedPayloadTypes.FromNative( sample.AllowedPayloadTypes );
        sample.MulticastGroup = MulticastGroup;
        sample.TimeToLive = TimeToLive;
    }

    public void Initialize( bool allocatePointers = true, bool allocateMemory = true )
    {
        ChannelName.Initialize(128, allocateMemory);
        TopicName.Initialize(255, allocateMemory);
        // The counts 64 and 64 match the sequence bound of 64 in CreateDynamicType, and 1024 is
        // the per-string bound also used in ToNative.
        AllowedPayloadTypes.Initialize( 64, 64, 1024, allocateMemory );
        MulticastGroup = 0;
        TimeToLive = 0;
    }

    /// <summary>
    /// ChannelName and TopicName reject null with ArgumentNullException. A null TopicName throws
    /// after ChannelName has been written.
    /// </summary>
    public void ToNative( RemoteCommandChannelConfiguration sample, bool keysOnly = false )
    {
        if( sample.ChannelName == null ) throw new ArgumentNullException( "ChannelName", "Non-optional string ChannelName cannot be null." );
        ChannelName.ToNative(sample.ChannelName, 128);
        if( sample.TopicName == null ) throw new ArgumentNullException( "TopicName", "Non-optional string TopicName cannot be null." );
        TopicName.ToNative(sample.TopicName, 255);
        AllowedPayloadTypes.ToNative( sample.AllowedPayloadTypes, 1024 );
        MulticastGroup = sample.MulticastGroup;
        TimeToLive = sample.TimeToLive;
    }
}

internal class RemoteCommandChannelConfigurationPlugin :
    InterpretedTypePlugin<
        RemoteCommandChannelConfiguration,
        RemoteCommandChannelConfigurationUnmanaged >
{
    internal RemoteCommandChannelConfigurationPlugin() :
        base( "global::DradeZa.Feed.DataModel.RemoteCommandChannelConfiguration", false, CreateDynamicType( false ) )
    { }

    public static DynamicType CreateDynamicType( bool isPublic = true )
    {
        DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory( isPublic );
        TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // None of the five members has the key flag or the optional flag set.
        StructMember[ ] members = {
new StructMember("ChannelName", (DynamicType)typeFactory.CreateString(128), 0, false, false, false),
new StructMember("TopicName", (DynamicType)typeFactory.CreateString(255), 1, false, false, false),
new StructMember("AllowedPayloadTypes", (DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo( typeFactory, (DynamicType)typeFactory.CreateString(1024), 64), 2, false, false, false),
new StructMember("MulticastGroup", (DynamicType)typeFactory.GetPrimitiveType<int>(), 3, false, false, false),
new StructMember("TimeToLive", (DynamicType)typeFactory.GetPrimitiveType<int>(), 4, false, false, false),
};

        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<RemoteCommandChannelConfigurationUnmanaged>(
            typeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName(
                "DradeZa::Feed::DataModel::RemoteCommandChannelConfiguration").AddMembers(members));

        return type;
    }
}
}
