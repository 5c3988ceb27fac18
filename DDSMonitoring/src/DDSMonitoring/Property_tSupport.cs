/*
 * Sets up one TypeSupport subclass per data type, each handing a plugin object and a deferred
 * DynamicType builder to the TypeSupport base. Every class follows the same pattern. Its public
 * constructor creates a fresh plugin from the Implementation namespace and wraps that plugin's
 * static CreateDynamicType(true) in a Lazy, so the dynamic type is built only when the Lazy's
 * Value is first read, not at construction. Each class also exposes a static Instance, obtained
 * once during type initialization from the TypeSupportFactory reached through
 * ServiceEnvironment.Instance.Internal. No class calls another, and none keeps state beyond what
 * it passes to its base.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Dds.Core.Xml;
using Renlarex.Dds.Domain;
using Renlarex.Types.Dynamic;
using Renlarex.Types;
using Renlarex.Types.Builtin;
using Renlarex.Dds.Builtin;
namespace DDSMonitoring
{
/// <summary>
/// TypeSupport is closed over Property_t here, and the constructor uses the matching
/// Property_tPlugin. A new class of this shape repeats the data type and plugin names in step with
/// its own class name.
/// </summary>
public class Property_tSupport :
TypeSupport< Property_t>
{
    /// <summary>
    /// Each construction allocates a new plugin and a new Lazy, so an object built directly with
    /// new shares neither of them with Instance.
    /// </summary>
    public Property_tSupport()
    : base(new Implementation.Property_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.Property_tPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// This is a static initializer, so ServiceEnvironment.Instance.Internal must be reachable when
    /// the class is initialized. If the factory call throws, the runtime wraps the error in a
    /// TypeInitializationException, and every later use of this class fails the same way.
    /// </summary>
    public static Property_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Property_tSupport, Property_t>();
}public class PropertyQosPolicySupport :
TypeSupport< PropertyQosPolicy>
{
    /// <summary>
    /// The lambda calls only a static method and captures no instance state, so the delegate does
    /// not keep this object alive. Each Lazy still runs the builder separately.
    /// </summary>
    public PropertyQosPolicySupport()
    : base(new Implementation.PropertyQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.PropertyQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// This is a get-only auto-property, so its backing field is read-only and assigned once;
    /// Instance cannot be swapped after initialization. The factory takes this class as its first
    /// type argument and the data type as its second.
    /// </summary>
    public static PropertyQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PropertyQosPolicySupport, PropertyQosPolicy>();
}public class TagSupport :
TypeSupport< Tag>
{
    /// <summary>
    /// The Lazy is created without an explicit mode, so it uses ExecutionAndPublication. If several
    /// threads read Value at once, CreateDynamicType(true) runs once and all of them see the same
    /// DynamicType.
    /// </summary>
    public TagSupport()
    : base(new Implementation.TagPlugin(),
           new Lazy<DynamicType>(() => Implementation.TagPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// There is no static constructor, so the class is beforefieldinit. The runtime may run this
    /// initializer at any point before the property is first read, not necessarily on the first use
    /// of the class.
    /// </summary>
    public static TagSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TagSupport, Tag>();
}public class DataTagQosPolicySupport :
TypeSupport< DataTagQosPolicy>
{
    /// <summary>
    /// If CreateDynamicType throws, the Lazy caches that exception and rethrows it on every later
    /// Value read for this object. An object made with new gets its own Lazy and runs the builder
    /// again.
    /// </summary>
    public DataTagQosPolicySupport()
    : base(new Implementation.DataTagQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataTagQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// Any object made with new is a different object from the one stored here; code that needs the
    /// shared object reads this property.
    /// </summary>
    public static DataTagQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataTagQosPolicySupport, DataTagQosPolicy>();
}public class EntityNameQosPolicySupport :
TypeSupport< EntityNameQosPolicy>
{
    /// <summary>
    /// Base arguments are evaluated left to right, so the plugin is constructed before the Lazy.
    /// Neither step calls CreateDynamicType.
    /// </summary>
    public EntityNameQosPolicySupport()
    : base(new Implementation.EntityNameQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.EntityNameQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// The chain ServiceEnvironment.Instance.Internal.TypeSupportFactory is evaluated once, during
    /// this class's initialization, and is not re-read afterwards.
    /// </summary>
    public static EntityNameQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<EntityNameQosPolicySupport, EntityNameQosPolicy>();
}public class TransportMulticastMappingFunction_tSupport :
TypeSupport< TransportMulticastMappingFunction_t>
{
    /// <summary>
    /// The body is empty and all setup happens in the base call. Anything added here runs only
    /// after the base constructor has received both arguments.
    /// </summary>
    public TransportMulticastMappingFunction_tSupport()
    : base(new Implementation.TransportMulticastMappingFunction_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.TransportMulticastMappingFunction_tPlugin.CreateDynamicType(true)))
    {}

    public static TransportMulticastMappingFunction_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportMulticastMappingFunction_tSupport, TransportMulticastMappingFunction_t>();
}public class TransportMulticastMapping_tSupport :
TypeSupport< TransportMulticastMapping_t>
{
    /// <summary>
    /// TransportMulticastMapping_tPlugin and TransportMulticastMappingFunction_tPlugin above differ
    /// by a single word. Each class must name the plugin that matches its own data type.
    /// </summary>
    public TransportMulticastMapping_tSupport()
    : base(new Implementation.TransportMulticastMapping_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.TransportMulticastMapping_tPlugin.CreateDynamicType(true)))
    {}

    public static TransportMulticastMapping_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportMulticastMapping_tSupport, TransportMulticastMapping_t>();
}public class TransportMulticastMappingQosPolicySupport :
TypeSupport< TransportMulticastMappingQosPolicy>
{
    /// <summary>
    /// The cost of CreateDynamicType is paid on the first Value read rather than when the object is
    /// built. If nothing reads Value, the builder never runs.
    /// </summary>
    public TransportMulticastMappingQosPolicySupport()
    : base(new Implementation.TransportMulticastMappingQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.TransportMulticastMappingQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// Static initialization is per type, and this initializer refers to no other class in this
    /// file. Initializing this class therefore does not initialize its neighbours.
    /// </summary>
    public static TransportMulticastMappingQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportMulticastMappingQosPolicySupport, TransportMulticastMappingQosPolicy>();
}public class ServiceQosPolicyKindSupport :
TypeSupport< ServiceQosPolicyKind>
{
    public ServiceQosPolicyKindSupport()
    : base(new Implementation.ServiceQosPolicyKindPlugin(),
           new Lazy<DynamicType>(() => Implementation.ServiceQosPolicyKindPlugin.CreateDynamicType(true)))
    {}

    public static ServiceQosPolicyKindSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ServiceQosPolicyKindSupport, ServiceQosPolicyKind>();
}public class ServiceQosPolicySupport :
TypeSupport< ServiceQosPolicy>
{
    /// <summary>
    /// CreateDynamicType is a static member of the plugin class, so building the dynamic type does
    /// not go through the plugin instance created on the line above.
    /// </summary>
    public ServiceQosPolicySupport()
    : base(new Implementation.ServiceQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.ServiceQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// The runtime runs a type's static initializer once, even when several threads touch the class
    /// first, so there is a single factory call per class.
    /// </summary>
    public static ServiceQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ServiceQosPolicySupport, ServiceQosPolicy>();
}public class CdrPaddingKindSupport :
TypeSupport< CdrPaddingKind>
{
    /// <summary>
    /// The plugin goes straight to the base constructor, and this class keeps no field of its own
    /// for it.
    /// </summary>
    public CdrPaddingKindSupport()
    : base(new Implementation.CdrPaddingKindPlugin(),
           new Lazy<DynamicType>(() => Implementation.CdrPaddingKindPlugin.CreateDynamicType(true)))
    {}

    public static CdrPaddingKindSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CdrPaddingKindSupport, CdrPaddingKind>();
}public class TypeSupportQosPolicySupport :
TypeSupport< TypeSupportQosPolicy>
{
    /// <summary>
    /// Despite its name, this is one more TypeSupport subclass like its neighbours.
    /// TypeSupportQosPolicy is only the type argument it is closed over.
    /// </summary>
    public TypeSupportQosPolicySupport()
    : base(new Implementation.TypeSupportQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.TypeSupportQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static TypeSupportQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TypeSupportQosPolicySupport, TypeSupportQosPolicy>();
}public class ExclusiveAreaQosPolicySupport :
TypeSupport< ExclusiveAreaQosPolicy>
{
    public ExclusiveAreaQosPolicySupport()
    : base(new Implementation.ExclusiveAreaQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.ExclusiveAreaQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// Instance is static, so once created it stays for as long as the type is loaded and is shared
    /// by every caller of this property.
    /// </summary>
    public static ExclusiveAreaQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ExclusiveAreaQosPolicySupport, ExclusiveAreaQosPolicy>();
}public class UserObjectSettings_tSupport :
TypeSupport< UserObjectSettings_t>
{
    /// <summary>
    /// If the plugin constructor throws, the exception leaves this constructor before the base
    /// constructor runs, and the caller receives no object.
    /// </summary>
    public UserObjectSettings_tSupport()
    : base(new Implementation.UserObjectSettings_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.UserObjectSettings_tPlugin.CreateDynamicType(true)))
    {}

    public static UserObjectSettings_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<UserObjectSettings_tSupport, UserObjectSettings_t>();
}public class UserObjectQosPolicySupport :
TypeSupport< UserObjectQosPolicy>
{
    public UserObjectQosPolicySupport()
    : base(new Implementation.UserObjectQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.UserObjectQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static UserObjectQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<UserObjectQosPolicySupport, UserObjectQosPolicy>();
}public class DomainParticipantProtocolQosPolicySupport :
TypeSupport< DomainParticipantProtocolQosPolicy>
{
    public DomainParticipantProtocolQosPolicySupport()
    : base(new Implementation.DomainParticipantProtocolQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.DomainParticipantProtocolQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// The factory call passes no arguments. It can act only on its two type arguments and the
    /// state of the object it is called on.
    /// </summary>
    public static DomainParticipantProtocolQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DomainParticipantProtocolQosPolicySupport, DomainParticipantProtocolQosPolicy>();
}public class DomainParticipantQosSupport :
TypeSupport< DomainParticipantQos>
{
    public DomainParticipantQosSupport()
    : base(new Implementation.DomainParticipantQosPlugin(),
           new Lazy<DynamicType>(() => Implementation.DomainParticipantQosPlugin.CreateDynamicType(true)))
    {}

    public static DomainParticipantQosSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DomainParticipantQosSupport, DomainParticipantQos>();
}public class TopicProtocolQosPolicySupport :
TypeSupport< TopicProtocolQosPolicy>
{
    public TopicProtocolQosPolicySupport()
    : base(new Implementation.TopicProtocolQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.TopicProtocolQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static TopicProtocolQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TopicProtocolQosPolicySupport, TopicProtocolQosPolicy>();
}public class TopicQosSupport :
TypeSupport< TopicQos>
{
    public TopicQosSupport()
    : base(new Implementation.TopicQosPlugin(),
           new Lazy<DynamicType>(() => Implementation.TopicQosPlugin.CreateDynamicType(true)))
    {}

    public static TopicQosSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TopicQosSupport, TopicQos>();
}public class GUID_tSupport :
TypeSupport< GUID_t>
{
    /// <summary>
    /// The Lazy belongs to each object, not to the class. Two objects made with new run
    /// CreateDynamicType(true) twice if both Lazies are read.
    /// </summary>
    public GUID_tSupport()
    : base(new Implementation.GUID_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.GUID_tPlugin.CreateDynamicType(true)))
    {}

    public static GUID_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<GUID_tSupport, GUID_t>();
}public class DataWriterProtocolQosPolicySupport :
TypeSupport< DataWriterProtocolQosPolicy>
{
    public DataWriterProtocolQosPolicySupport()
    : base(new Implementation.DataWriterProtocolQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataWriterProtocolQosPolicyPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// A failure while initializing this Instance affects only this class; the other Support
    /// classes in this file initialize separately.
    /// </summary>
    public static DataWriterProtocolQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterProtocolQosPolicySupport, DataWriterProtocolQosPolicy>();
}public class TransportSelectionQosPolicySupport :
TypeSupport< TransportSelectionQosPolicy>
{
    public TransportSelectionQosPolicySupport()
    : base(new Implementation.TransportSelectionQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.TransportSelectionQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static TransportSelectionQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportSelectionQosPolicySupport, TransportSelectionQosPolicy>();
}public class BatchQosPolicySupport :
TypeSupport< BatchQosPolicy>
{
    public BatchQosPolicySupport()
    : base(new Implementation.BatchQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.BatchQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static BatchQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BatchQosPolicySupport, BatchQosPolicy>();
}public class TransportMulticastSettings_tSupport :
TypeSupport< TransportMulticastSettings_t>
{
    public TransportMulticastSettings_tSupport()
    : base(new Implementation.TransportMulticastSettings_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.TransportMulticastSettings_tPlugin.CreateDynamicType(true)))
    {}

    public static TransportMulticastSettings_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportMulticastSettings_tSupport, TransportMulticastSettings_t>();
}public class ChannelSettings_tSupport :
TypeSupport< ChannelSettings_t>
{
    public ChannelSettings_tSupport()
    : base(new Implementation.ChannelSettings_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.ChannelSettings_tPlugin.CreateDynamicType(true)))
    {}

    public static ChannelSettings_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ChannelSettings_tSupport, ChannelSettings_t>();
}public class MultiChannelQosPolicySupport :
TypeSupport< MultiChannelQosPolicy>
{
    public MultiChannelQosPolicySupport()
    : base(new Implementation.MultiChannelQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.MultiChannelQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static MultiChannelQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MultiChannelQosPolicySupport, MultiChannelQosPolicy>();
}public class DataWriterResourceLimitsInstanceReplacementKindSupport :
TypeSupport< DataWriterResourceLimitsInstanceReplacementKind>
{
    public DataWriterResourceLimitsInstanceReplacementKindSupport()
    : base(new Implementation.DataWriterResourceLimitsInstanceReplacementKindPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataWriterResourceLimitsInstanceReplacementKindPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// A rename must keep these names in step. The class name appears in its declaration, the
    /// constructor, the Instance type and the first factory argument. The data type appears in the
    /// base type argument and the second factory argument. The plugin name appears in the
    /// constructor and the lambda.
    /// </summary>
    public static DataWriterResourceLimitsInstanceReplacementKindSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterResourceLimitsInstanceReplacementKindSupport, DataWriterResourceLimitsInstanceReplacementKind>();
}public class DataWriterResourceLimitsQosPolicySupport :
TypeSupport< DataWriterResourceLimitsQosPolicy>
{
    public DataWriterResourceLimitsQosPolicySupport()
    : base(new Implementation.DataWriterResourceLimitsQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataWriterResourceLimitsQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static DataWriterResourceLimitsQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterResourceLimitsQosPolicySupport, DataWriterResourceLimitsQosPolicy>();
}public class DataWriterShmemRefTransferModeSettingsSupport :
TypeSupport< DataWriterShmemRefTransferModeSettings>
{
    public DataWriterShmemRefTransferModeSettingsSupport()
    : base(new Implementation.DataWriterShmemRefTransferModeSettingsPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataWriterShmemRefTransferModeSettingsPlugin.CreateDynamicType(true)))
    {}

    public static DataWriterShmemRefTransferModeSettingsSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterShmemRefTransferModeSettingsSupport, DataWriterShmemRefTransferModeSettings>();
}public class DataWriterTransferModeQosPolicySupport :
TypeSupport< DataWriterTransferModeQosPolicy>
{
    public DataWriterTransferModeQosPolicySupport()
    : base(new Implementation.DataWriterTransferModeQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataWriterTransferModeQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static DataWriterTransferModeQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterTransferModeQosPolicySupport, DataWriterTransferModeQosPolicy>();
}public class TransportEncapsulationSettings_tSupport :
TypeSupport< TransportEncapsulationSettings_t>
{
    public TransportEncapsulationSettings_tSupport()
    : base(new Implementation.TransportEncapsulationSettings_tPlugin(),
           new Lazy<DynamicType>(() => Implementation.TransportEncapsulationSettings_tPlugin.CreateDynamicType(true)))
    {}

    public static TransportEncapsulationSettings_tSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportEncapsulationSettings_tSupport, TransportEncapsulationSettings_t>();
}public class TransportEncapsulationQosPolicySupport :
TypeSupport< TransportEncapsulationQosPolicy>
{
    public TransportEncapsulationQosPolicySupport()
    : base(new Implementation.TransportEncapsulationQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.TransportEncapsulationQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static TransportEncapsulationQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportEncapsulationQosPolicySupport, TransportEncapsulationQosPolicy>();
}public class DataWriterQosSupport :
TypeSupport< DataWriterQos>
{
    public DataWriterQosSupport()
    : base(new Implementation.DataWriterQosPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataWriterQosPlugin.CreateDynamicType(true)))
    {}

    public static DataWriterQosSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterQosSupport, DataWriterQos>();
}public class PublisherProtocolQosPolicySupport :
TypeSupport< PublisherProtocolQosPolicy>
{
    public PublisherProtocolQosPolicySupport()
    : base(new Implementation.PublisherProtocolQosPolicyPlugin(),
           new Lazy<DynamicType>(() => Implementation.PublisherProtocolQosPolicyPlugin.CreateDynamicType(true)))
    {}

    public static PublisherProtocolQosPolicySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PublisherProtocolQosPolicySupport, PublisherProtocolQosPolicy>();
}public class PublisherQosSupport :
TypeSupport< PublisherQos>
{
    public PublisherQosSupport()
    : base(new Implementation.PublisherQosPlugin(),
           new Lazy<DynamicType>(() => Implementation.PublisherQosPlugin.CreateDynamicType(true)))
    {}

    public static PublisherQosSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PublisherQosSupport, PublisherQos>();
}public class DataReaderInstanceRemovalKindSupport :
TypeSupport< DataReaderInstanceRemovalKind>
{
    public DataReaderInstanceRemovalKindSupport()
    : base(new Implementation.DataReaderInstanceRemovalKindPlugin(),
           new Lazy<DynamicType>(() => Implementation.DataReaderInstanceRemovalKindPlugin.CreateDynamicType(true)))
    {}

    public static DataReaderInstanceRemovalKindSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderInstanceRemovalKindSupport, DataReaderInstanceRemovalKind>();
}public class DDS_DataReaderResourceLimitsInstanceReplacementSettingsSupport :
TypeSupport< DDS_DataReaderResourceLimitsInstanceReplacementSettings>
{
    /// <summary>
    /// The DDS_ prefix is part of both the data type name and the plugin name, and it appears the
    /// same way in each place it is used here.
    /// </summary>
    public DDS_DataReaderResourceLimitsInstanceReplacementSettingsSupport()
    : base(new Implementation.DDS_DataReaderResourceLimitsInstanceReplacementSettingsPlugin(),
           new Lazy<DynamicType>(() => Implementation.DDS_DataReaderResourceLimitsInstanceReplacementSettingsPlugin.CreateDynamicType(true)))
    {}

    /// <summary>
    /// No code in this file disposes of or resets any Instance, so each one stays as the factory
    /// returned it.
    /// </summary>
    public static DDS_DataReaderResourceLimitsInstanceReplacementSettingsSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DDS_DataReaderResourceLimitsInstanceReplacementSettingsSupport, DDS_DataReaderResourceLimitsInstanceReplacementSettings>();
}
}
