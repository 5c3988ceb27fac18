/*
 * Describes several DDSMonitoring configuration types to the DDS runtime and copies their samples
 * to and from fixed-layout native structs. Each struct type comes as a pair. An Unmanaged struct
 * implements INativeTopicType: Initialize sets defaults, ToNative copies a managed sample in,
 * FromNative copies it back out, and Destroy releases native memory. A plugin class's
 * CreateDynamicType builds the matching DynamicType from member names, member types and indices.
 * Enumerations have only a plugin, which builds an enum DynamicType with explicit numeric values.
 * Nested members take their DynamicType from their own Support singleton and receive the same
 * isPublic flag, so one description uses a single type factory throughout.
 */
using System;
using System.Numerics;

using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;

namespace DDSMonitoring.Implementation
{
/// <summary>
/// Type plugin for RtpsReliableWriterProtocol_t, keyed by its fully qualified C# name and backed by
/// the RtpsReliableWriterProtocol_tUnmanaged layout.
/// </summary>
internal class RtpsReliableWriterProtocol_tPlugin : InterpretedTypePlugin<
 RtpsReliableWriterProtocol_t, RtpsReliableWriterProtocol_tUnmanaged>
{

 /// <summary>
 /// Builds the non-public variant of the dynamic type once, while the plugin is constructed, and
 /// hands it to the base class.
 /// </summary>
 internal  RtpsReliableWriterProtocol_tPlugin()
   : base("global::DDSMonitoring.RtpsReliableWriterProtocol_t", false, CreateDynamicType(false))
 {
}

 /// <summary>
 /// Returns the type description for an extensible struct of 29 members: ints, bools and nested
 /// Duration_t values. isPublic chooses the type factory and is passed on to every nested
 /// Duration_t lookup.
 /// </summary>
 public static DynamicType CreateDynamicType(bool isPublic = true)
 {
   DynamicTypeFactory factory = ServiceEnvironment
     .Instance.Internal.GetTypeFactory(isPublic);
   TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance
     .Internal.TypeSupportFactory;
   // Indices run from 0 to 28 in the same order as the names, and each index appears once. The
   // three trailing flags are false for every member.
   StructMember[] members = new StructMember[] {new StructMember(
     "low_watermark", factory.GetPrimitiveType<int>(), 0, false, false,
     false), new StructMember(
     "high_watermark", factory.GetPrimitiveType<int>(), 1, false, false,
     false), new StructMember(
     "heartbeat_period", global::DDSMonitoring.Duration_tSupport.Instance
     .GetDynamicTypeInternal(isPublic), 2, false, false, false),
     new StructMember(
     "fast_heartbeat_period", global::DDSMonitoring.Duration_tSupport
     .Instance.GetDynamicTypeInternal(isPublic), 3, false, false,
     false), new StructMember(
     "late_joiner_heartbeat_period", global::DDSMonitoring
     .Duration_tSupport.Instance.GetDynamicTypeInternal(
     isPublic), 4, false, false, false), new StructMember(
     "virtual_heartbeat_period", global::DDSMonitoring.Duration_tSupport
     .Instance.GetDynamicTypeInternal(isPublic), 5, false, false,
     false), new StructMember(
     "samples_per_virtual_heartbeat", factory.GetPrimitiveType<
     int>(), 6, false, false, false), new StructMember(
     "max_heartbeat_retries", factory.GetPrimitiveType<int>(), 7,
     false, false, false), new StructMember(
     "inactivate_nonprogressing_readers", factory.GetPrimitiveType<
     bool>(), 8, false, false, false), new StructMember(
     "heartbeats_per_max_samples", factory.GetPrimitiveType<int>(),
     9, false, false, false), new StructMember(
     "min_nack_response_delay", global::DDSMonitoring.Duration_tSupport
     .Instance.GetDynamicTypeInternal(isPublic), 10, false, false,
     false), new StructMember("max_nack_response_delay",
     global::DDSMonitoring.Duration_tSupport.Instance
     .GetDynamicTypeInternal(isPublic), 11, false, false, false),
     new StructMember(
     "nack_suppression_duration", global::DDSMonitoring
     .Duration_tSupport.Instance.GetDynamicTypeInternal(
     isPublic), 12, false, false, false), new StructMember(
     "max_bytes_per_nack_response", factory.GetPrimitiveType<int>(),
     13, false, false, false), new StructMember(
     "disable_positive_acks_min_sample_keep_duration", global::DDSMonitoring
     .Duration_tSupport.Instance.GetDynamicTypeInternal(
     isPublic), 14, false, false, false), new StructMember(
     "disable_positive_acks_max_sample_keep_duration", global::DDSMonitoring
     .Duration_tSupport.Instance.GetDynamicTypeInternal(
     isPublic), 15, false, false, false), new StructMember(
     "disable_positive_acks_sample_min_separation", global::DDSMonitoring
     .Duration_tSupport.Instance.GetDynamicTypeInternal(
     isPublic), 16, false, false, false), new StructMember(
     "disable_positive_acks_enable_adaptive_sample_keep_duration",
     factory.GetPrimitiveType<bool>(), 17, false, false, false),
     new StructMember(
     "disable_positive_acks_enable_spin_wait", factory.GetPrimitiveType<
     bool>(), 18, false, false, false), new StructMember(
     "disable_positive_acks_decrease_sample_keep_duration_factor",
     factory.GetPrimitiveType<int>(), 19, false, false, false),
     new StructMember(
     "disable_positive_acks_increase_sample_keep_duration_factor",
     factory.GetPrimitiveType<int>(), 20, false, false, false),
     new StructMember(
     "min_send_window_size", factory.GetPrimitiveType<int>(), 21, false,
     false, false), new StructMember(
     "max_send_window_Size", factory.GetPrimitiveType<int>(), 22, false,
     false, false), new StructMember(
     "send_window_update_period", global::DDSMonitoring.Duration_tSupport
     .Instance.GetDynamicTypeInternal(isPublic), 23, false, false,
     false), new StructMember(
     "send_window_increase_factor", factory.GetPrimitiveType<int>(),
     24, false, false, false), new StructMember(
     "send_window_decrease_factor", factory.GetPrimitiveType<int>(),
     25, false, false, false), new StructMember(
     "enable_multicast_periodic_heartbeat", factory
     .GetPrimitiveType<bool>(), 26, false, false, false),
     new StructMember(
     "multicast_resend_threshold", factory.GetPrimitiveType<int>(),
     27, false, false, false), new StructMember(
     "disable_repair_piggyback_heartbeat", factory.GetPrimitiveType<
     bool>(), 28, false, false, false)};
   // The struct is registered under the IDL-style scoped name "DDSMonitoring::…". The plugin key
   // above uses the global:: C# name instead, so the two strings are not interchangeable.
   return typeSupportFactory
     .CreateTypeWithAccessInfo<RtpsReliableWriterProtocol_tUnmanaged>(
     factory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
     .WithName("DDSMonitoring::RtpsReliableWriterProtocol_t")
     .AddMembers(members));
 }
}

/// <summary>
/// Native layout of DiscoveryConfigBuiltinPluginKindMask: a single int that carries the whole mask.
/// </summary>
public struct DiscoveryConfigBuiltinPluginKindMaskUnmanaged
: INativeTopicType<global::DDSMonitoring.DiscoveryConfigBuiltinPluginKindMask>
{
 private int Value;

 /// <summary>
 /// Nothing to release, because the only field is an int held inline.
 /// </summary>
 public void Destroy(bool optionalsOnly)
 {
 }
 /// <summary>
 /// Copies the int out unchanged; keysOnly is not consulted.
 /// </summary>
 public void FromNative(
  global::DDSMonitoring.DiscoveryConfigBuiltinPluginKindMask sample, bool keysOnly = false)
 {
   sample.Value = Value;
 }

 public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
 {
   // The default mask is 0.
   Value = 0;

 }

 public void ToNative(global::DDSMonitoring.DiscoveryConfigBuiltinPluginKindMask sample, bool keysOnly = false)
 {

   // Copies the managed value in unchanged, with no range check.
   Value = sample.Value;
 }

}

/// <summary>
/// Type plugin for the mask. The type it describes is an alias, not a struct.
/// </summary>
internal class DiscoveryConfigBuiltinPluginKindMaskPlugin
: InterpretedTypePlugin<global::DDSMonitoring.DiscoveryConfigBuiltinPluginKindMask,
 DiscoveryConfigBuiltinPluginKindMaskUnmanaged>
{

 internal DiscoveryConfigBuiltinPluginKindMaskPlugin()
   : base("global::DDSMonitoring.DiscoveryConfigBuiltinPluginKindMask", false, CreateDynamicType(
   false))
 {
}

 /// <summary>
 /// Builds an alias of the primitive int type named "DiscoveryConfigBuiltinPluginKindMask". Unlike
 /// the struct and enum names in this file, the name has no "DDSMonitoring::" prefix.
 /// </summary>
 public static DynamicType CreateDynamicType(bool isPublic = true)
 {
   DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal
     .GetTypeFactory(isPublic);
   return ServiceEnvironment.Instance.Internal.TypeSupportFactory
     .CreateAliasWithAccessInfo<DiscoveryConfigBuiltinPluginKindMaskUnmanaged>(factory,
     "DiscoveryConfigBuiltinPluginKindMask",
     factory.GetPrimitiveType<int>(), false);
 }

}

/// <summary>
/// Native layout of DiscoveryBuiltinReaderFragmentationResourceLimits_t. Its fields appear in the
/// same order as the member indices 0 to 5 in the plugin, with bools stored as single bytes.
/// </summary>
public struct DiscoveryBuiltinReaderFragmentationResourceLimits_tUnmanaged
: INativeTopicType<global::DDSMonitoring.DiscoveryBuiltinReaderFragmentationResourceLimits_t>
{
 /// <summary>
 /// Holds a bool as a byte: 0 is false and any other value is true when read back.
 /// </summary>
 private byte disable_fragmentation_support;
 private int max_fragmented_samples;
 private int initial_fragmented_samples;
 private int max_fragmented_samples_per_remote_writer;
 private int max_fragments_per_sample;
 private byte dynamically_allocate_fragmented_samples;

 /// <summary>
 /// Nothing to release, because every field is a value held inline.
 /// </summary>
 public void Destroy(bool optionalsOnly)
 {
 }
 public void FromNative(
  global::DDSMonitoring.DiscoveryBuiltinReaderFragmentationResourceLimits_t sample, bool keysOnly = false)
 {
   // Convert.ToBoolean maps any nonzero byte to true. For example, a stored 2 comes out as true.
   sample.disable_fragmentation_support = System.Convert
     .ToBoolean(disable_fragmentation_support);
   sample.max_fragmented_samples = max_fragmented_samples;
   sample.initial_fragmented_samples = initial_fragmented_samples;
   sample.max_fragmented_samples_per_remote_writer = max_fragmented_samples_per_remote_writer;
   sample.max_fragments_per_sample = max_fragments_per_sample;
   sample.dynamically_allocate_fragmented_samples = System.Convert
     .ToBoolean(dynamically_allocate_fragmented_samples);
 }

 /// <summary>
 /// Zeroes every field. The two flags therefore start as false and every limit starts at 0.
 /// </summary>
 public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
 {
   disable_fragmentation_support = 0;
   max_fragmented_samples = 0;
   initial_fragmented_samples = 0;
   max_fragmented_samples_per_remote_writer = 0;
   max_fragments_per_sample = 0;
   dynamically_allocate_fragmented_samples = 0;

 }

 public void ToNative(global::DDSMonitoring.DiscoveryBuiltinReaderFragmentationResourceLimits_t sample, bool keysOnly = false)
 {

   // Convert.ToByte turns true into 1 and false into 0. A native 2 read out and then written back
   // is stored as 1.
   disable_fragmentation_support = System.Convert
     .ToByte(sample.disable_fragmentation_support);
   max_fragmented_samples = sample.max_fragmented_samples;
   initial_fragmented_samples = sample.initial_fragmented_samples;
   max_fragmented_samples_per_remote_writer = sample
     .max_fragmented_samples_per_remote_writer;
   max_fragments_per_sample = sample.max_fragments_per_sample;
   dynamically_allocate_fragmented_samples = System.Convert
     .ToByte(sample.dynamically_allocate_fragmented_samples);
 }

}

/// <summary>
/// Type plugin for DiscoveryBuiltinReaderFragmentationResourceLimits_t, paired with the Unmanaged
/// struct above.
/// </summary>
internal class DiscoveryBuiltinReaderFragmentationResourceLimits_tPlugin
: InterpretedTypePlugin<global::DDSMonitoring.DiscoveryBuiltinReaderFragmentationResourceLimits_t,
 DiscoveryBuiltinReaderFragmentationResourceLimits_tUnmanaged>
{

 internal DiscoveryBuiltinReaderFragmentationResourceLimits_tPlugin()
   : base("global::DDSMonitoring.DiscoveryBuiltinReaderFragmentationResourceLimits_t", false, CreateDynamicType(
   false))
 {
}

 /// <summary>
 /// Builds an extensible struct of six members. Each name, type and index lines up with the
 /// Unmanaged field of the same name, and changing one side without the other would leave the
 /// description and the layout in disagreement.
 /// </summary>
 public static DynamicType CreateDynamicType(bool isPublic = true)
 {
   DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal
     .GetTypeFactory(isPublic);
   TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance
     .Internal.TypeSupportFactory;
   StructMember[] members = new StructMember[] {
     new StructMember(
     "disable_fragmentation_support", factory.GetPrimitiveType<
     bool>(), 0, false, false, false), new StructMember(
     "max_fragmented_samples", factory.GetPrimitiveType<
     int>(), 1, false, false, false), new StructMember(
     "initial_fragmented_samples", factory.GetPrimitiveType<
     int>(), 2, false, false, false), new StructMember(
     "max_fragmented_samples_per_remote_writer", factory
     .GetPrimitiveType<int>(), 3, false, false, false),
     new StructMember(
     "max_fragments_per_sample", factory.GetPrimitiveType<
     int>(), 4, false, false, false), new StructMember(
     "dynamically_allocate_fragmented_samples", factory
     .GetPrimitiveType<bool>(), 5, false, false, false)};
   return typeSupportFactory
     .CreateTypeWithAccessInfo<DiscoveryBuiltinReaderFragmentationResourceLimits_tUnmanaged>(
     factory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
     .WithName(
     "DDSMonitoring::DiscoveryBuiltinReaderFragmentationResourceLimits_t")
     .AddMembers(members));
 }
}

/// <summary>
/// Enum plugin for PublishModeQosPolicyKind. Its two values, 0 and 1, are fixed here and must match
/// the managed enum's constants.
/// </summary>
internal class PublishModeQosPolicyKindPlugin : EnumTypePlugin
{

 /// <summary>
 /// Like every plugin here, builds the non-public description when constructed.
 /// </summary>
 public  PublishModeQosPolicyKindPlugin()
: base(CreateDynamicType(false))
 {
 }

 internal static DynamicType CreateDynamicType(bool isPublic = true)
 {
   return ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic)
     .BuildEnum().WithName("DDSMonitoring::PublishModeQosPolicyKind")
     .AddMember(new EnumMember(
     "SYNCHRONOUS_PUBLISH_MODE_QOS", 0))
     .AddMember(new EnumMember(
     "ASYNCHRONOUS_PUBLISH_MODE_QOS", 1)).WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
     .Create();
 }
}

/// <summary>
/// Native layout of PublishModeQosPolicy. The name is a NativeString, so this struct owns memory
/// that Destroy has to free.
/// </summary>
public struct PublishModeQosPolicyUnmanaged
: INativeTopicType<global::DDSMonitoring.PublishModeQosPolicy>
{
 private global::DDSMonitoring.PublishModeQosPolicyKind kind;
 /// <summary>
 /// Bounded to 255 characters in Initialize and ToNative, matching CreateString(255u) in the
 /// plugin.
 /// </summary>
 private NativeString flow_controller_name;
 private int priority;

 /// <summary>
 /// With optionalsOnly set, nothing is freed. Otherwise the string buffer is released.
 /// </summary>
 public void Destroy(bool optionalsOnly)
 {
   if ( optionalsOnly )
   {
     return;
   }
   flow_controller_name.Destroy();
 }
 public void FromNative(
  global::DDSMonitoring.PublishModeQosPolicy sample, bool keysOnly = false)
 {
   sample.kind = kind;
   // Produces a managed string from the native buffer; the other two fields are plain copies.
   sample.flow_controller_name = flow_controller_name.FromNative();
   sample.priority = priority;
 }

 public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
 {
   // The default kind is the enum's 0 value, so a zeroed native struct and an initialized one
   // agree.
   kind = PublishModeQosPolicyKind
     .SYNCHRONOUS_PUBLISH_MODE_QOS;
   // Sets the 255-character bound. Whether a buffer is allocated right away depends on
   // allocateMemory.
   flow_controller_name.Initialize(
     255, allocateMemory);
   priority = 0;

 }

 public void ToNative(global::DDSMonitoring.PublishModeQosPolicy sample, bool keysOnly = false)
 {

   kind = sample.kind;
   // Rejects a null name with ArgumentNullException. By then kind has already been overwritten,
   // and priority has not.
   if ( sample.flow_controller_name == null )
   {
     throw new System.ArgumentNullException(
       "flow_controller_name", "Non-optional string flow_controller_name cannot be null.");
   }
   // Copies the managed string into the native buffer under the same 255-character bound.
   flow_controller_name
     .ToNative(sample.flow_controller_name, 255);
   priority = sample.priority;
 }

}

internal class PublishModeQosPolicyPlugin
: InterpretedTypePlugin<global::DDSMonitoring.PublishModeQosPolicy,
 PublishModeQosPolicyUnmanaged>
{

 internal PublishModeQosPolicyPlugin()
   : base("global::DDSMonitoring.PublishModeQosPolicy", false, CreateDynamicType(
   false))
 {
}

 /// <summary>
 /// Builds an extensible struct: kind comes from PublishModeQosPolicyKindSupport,
 /// flow_controller_name is a string bounded at 255, and priority is an int, at indices 0, 1 and 2.
 /// </summary>
 public static DynamicType CreateDynamicType(bool isPublic = true)
 {
   DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal
     .GetTypeFactory(isPublic);
   TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance
     .Internal.TypeSupportFactory;
   StructMember[] members = new StructMember[] {new StructMember(
     "kind", global::DDSMonitoring.PublishModeQosPolicyKindSupport
     .Instance.GetDynamicTypeInternal(isPublic), 0, false, false,
     false), new StructMember(
     "flow_controller_name", factory.CreateString(255u), 1, false,
     false, false), new StructMember(
     "priority", factory.GetPrimitiveType<int>(), 2, false, false,
     false)};
   return typeSupportFactory
     .CreateTypeWithAccessInfo<PublishModeQosPolicyUnmanaged>(
     factory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
     .WithName("DDSMonitoring::PublishModeQosPolicy")
     .AddMembers(members));
 }
}

/// <summary>
/// Enum plugin for DiscoveryPluginPromiscuityKind. Its two values are not consecutive and are
/// written explicitly.
/// </summary>
internal class DiscoveryPluginPromiscuityKindPlugin : EnumTypePlugin
{

 public  DiscoveryPluginPromiscuityKindPlugin()
: base(CreateDynamicType(false))
 {
 }

 internal static DynamicType CreateDynamicType(bool isPublic = true)
 {
   // The constants 1 and 65535 become part of the type description exactly as written, so the
   // managed enum has to use the same numbers.
   return ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic)
     .BuildEnum()
     .WithName("DDSMonitoring::DiscoveryPluginPromiscuityKind")
     .AddMember(new EnumMember(
     "DISCOVERYPLUGIN_DISCOVER_MATCHING_REMOTE_ENTITIES_PROMISCUITY"
     , 1))
     .AddMember(new EnumMember(
     "DISCOVERYPLUGIN_DISCOVER_ALL_REMOTE_ENTITIES_PROMISCUITY",
     65535)).WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
     .Create();
 }
}

/// <summary>
/// Enum plugin for ThreadBlockingKind, with values 0 and 1. The Unmanaged struct below defaults to
/// the 0 value, SEMAPHORE_BLOCKING_KIND.
/// </summary>
internal class ThreadBlockingKindPlugin : EnumTypePlugin
{

 public  ThreadBlockingKindPlugin()
: base(CreateDynamicType(false))
 {
 }

 internal static DynamicType CreateDynamicType(bool isPublic = true)
 {
   return ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic)
     .BuildEnum().WithName("DDSMonitoring::ThreadBlockingKind")
     .AddMember(new EnumMember(
     "SEMAPHORE_BLOCKING_KIND", 0)).AddMember(new EnumMember(
     "SPIN_BLOCKING_KIND", 1)).WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
     .Create();
 }
}

/// <summary>
/// Native layout of AsynchronousPublisherQosPolicy. Three bool flags stored as bytes sit between
/// three nested ThreadSettings_tUnmanaged blocks, in the order of member indices 0 to 6.
/// </summary>
public struct AsynchronousPublisherQosPolicyUnmanaged
: INativeTopicType<global::DDSMonitoring.AsynchronousPublisherQosPolicy>
{
 private byte disable_asynchronous_write;
 private ThreadSettings_tUnmanaged thread;
 private byte disable_asynchronous_batch;
 private ThreadSettings_tUnmanaged asynchronous_batch_thread;
 private ThreadBlockingKind asynchronous_batch_blocking_kind;
 private byte disable_topic_query_publication;
 private ThreadSettings_tUnmanaged topic_query_publication_thread;

 /// <summary>
 /// Only the nested thread settings are released. Each call receives optionalsOnly, which is always
 /// false at that point because true returns early.
 /// </summary>
 public void Destroy(bool optionalsOnly)
 {
   if ( optionalsOnly )
   {
     return;
   }
   thread.Destroy(optionalsOnly);
   asynchronous_batch_thread.Destroy(optionalsOnly);
   topic_query_publication_thread.Destroy(optionalsOnly);
 }
 public void FromNative(
  global::DDSMonitoring.AsynchronousPublisherQosPolicy sample, bool keysOnly = false)
 {
   sample.disable_asynchronous_write = System.Convert
     .ToBoolean(disable_asynchronous_write);
   // Nested structs fill the sample's existing thread objects in place rather than assigning new
   // ones, and always with keysOnly false.
   thread.FromNative(sample.thread, false);
   sample.disable_asynchronous_batch = System.Convert
     .ToBoolean(disable_asynchronous_batch);
   asynchronous_batch_thread.FromNative(
     sample.asynchronous_batch_thread, false);
   // The enum is copied as-is; values outside the declared constants are not checked.
   sample.asynchronous_batch_blocking_kind = asynchronous_batch_blocking_kind;
   sample.disable_topic_query_publication = System.Convert
     .ToBoolean(disable_topic_query_publication);
   topic_query_publication_thread.FromNative(
     sample.topic_query_publication_thread, false);
 }

 /// <summary>
 /// Nested blocks receive the same allocation flags as this call, so one Initialize prepares the
 /// whole tree.
 /// </summary>
 public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
 {
   disable_asynchronous_write = 0;
   thread.Initialize(allocatePointers, allocateMemory);
   disable_asynchronous_batch = 0;
   asynchronous_batch_thread.Initialize(allocatePointers,
     allocateMemory);
   asynchronous_batch_blocking_kind = ThreadBlockingKind
     .SEMAPHORE_BLOCKING_KIND;
   disable_topic_query_publication = 0;
   topic_query_publication_thread.Initialize(allocatePointers,
     allocateMemory);

 }

 public void ToNative(global::DDSMonitoring.AsynchronousPublisherQosPolicy sample, bool keysOnly = false)
 {

   // Each flag becomes 1 or 0. The thread blocks are converted in field order, between the flags.
   disable_asynchronous_write = System.Convert
     .ToByte(sample.disable_asynchronous_write);
   thread.ToNative(sample.thread, false);
   disable_asynchronous_batch = System.Convert
     .ToByte(sample.disable_asynchronous_batch);
   asynchronous_batch_thread.ToNative(
     sample.asynchronous_batch_thread, false);
   asynchronous_batch_blocking_kind = sample.asynchronous_batch_blocking_kind;
   disable_topic_query_publication = System.Convert
     .ToByte(sample.disable_topic_query_publication);
   topic_query_publication_thread.ToNative(
     sample.topic_query_publication_thread, false);
 }

}

/// <summary>
/// Type plugin for AsynchronousPublisherQosPolicy, paired with the Unmanaged struct above.
/// </summary>
internal class AsynchronousPublisherQosPolicyPlugin
: InterpretedTypePlugin<
  global::DDSMonitoring.AsynchronousPublisherQosPolicy,
 AsynchronousPublisherQosPolicyUnmanaged>
{

 internal AsynchronousPublisherQosPolicyPlugin()
   : base("global::DDSMonitoring.AsynchronousPublisherQosPolicy", false, CreateDynamicType(
   false))
 {
}

 /// <summary>
 /// Builds a seven-member struct. The three thread members share the ThreadSettings_t description,
 /// and the blocking kind comes from ThreadBlockingKindSupport.
 /// </summary>
 public static DynamicType CreateDynamicType(bool isPublic = true)
 {
   DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal
     .GetTypeFactory(isPublic);
   TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance
     .Internal.TypeSupportFactory;
   StructMember[] members = new StructMember[] {
     new StructMember(
     "disable_asynchronous_write", factory.GetPrimitiveType<
     bool>(), 0, false, false, false), new StructMember(
     "thread", global::DDSMonitoring.ThreadSettings_tSupport
     .Instance.GetDynamicTypeInternal(isPublic), 1, false,
     false, false), new StructMember(
     "disable_asynchronous_batch", factory.GetPrimitiveType<
     bool>(), 2, false, false, false), new StructMember(
     "asynchronous_batch_thread", global::DDSMonitoring
     .ThreadSettings_tSupport.Instance.GetDynamicTypeInternal(
     isPublic), 3, false, false, false), new StructMember(
     "asynchronous_batch_blocking_kind", global::DDSMonitoring.ThreadBlockingKindSupport
     .Instance.GetDynamicTypeInternal(isPublic), 4, false, false,
     false), new StructMember(
     "disable_topic_query_publication", factory.GetPrimitiveType<
     bool>(), 5, false, false, false),
     new StructMember(
     "topic_query_publication_thread", global::DDSMonitoring
     .ThreadSettings_tSupport.Instance.GetDynamicTypeInternal(
     isPublic), 6, false, false, false)};
   // Unlike the other structs in this file, this one is declared Mutable rather than Extensible.
   return typeSupportFactory
     .CreateTypeWithAccessInfo<AsynchronousPublisherQosPolicyUnmanaged>(
     factory.BuildStruct()
     .WithExtensibility(global::Omg.Types.ExtensibilityKind.Mutable)
     .WithName(
     "DDSMonitoring::AsynchronousPublisherQosPolicy")
     .AddMembers(members));
 }
}
}
