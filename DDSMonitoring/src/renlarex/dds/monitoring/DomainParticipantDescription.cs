/*
 * Converts five monitoring description samples (participant, topic, publisher, subscriber and data
 * reader) between managed objects and unmanaged structs, and builds dynamic types for the first
 * four. Each Unmanaged struct lists the same fields, in the same order, as its type's members.
 * Initialize gives every field a starting value, ToNative fills the struct from a managed sample,
 * FromNative copies it back into an existing sample, and Destroy frees the nested structs and
 * strings. Each Plugin builds its internal dynamic type when constructed, and the static
 * CreateDynamicType assembles a Mutable struct from a member list, taking the nested key and QoS
 * types from other TypeSupport singletons. In every struct, entity_key is the only field handled
 * when keysOnly is true.
 */
using renlarex.dds.monitoring;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Dds.NativeInterface.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace renlarex.dds.monitoring {
 namespace Implementation {
  /// <summary>
  /// Unmanaged counterpart of DomainParticipantDescription. Its fields follow member ids 0 to 4 in
  /// DomainParticipantDescriptionPlugin.CreateDynamicType, with int for domain_id and uint for
  /// host_id and process_id.
  /// </summary>
  public struct DomainParticipantDescriptionUnmanaged : INativeTopicType<DomainParticipantDescription>
  {
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged entity_key;
   private int domain_id;
   private uint host_id;
   private uint process_id;
   private DDSMonitoring.Implementation.DomainParticipantQosUnmanaged qos;

   /// <summary>
   /// No field is optional here, so optionalsOnly true returns without freeing anything. Otherwise
   /// only the nested key and QoS structs are destroyed, because the three numbers own no memory.
   /// </summary>
   public void Destroy(bool optionalsOnly) {
    if (optionalsOnly) {
     return;
    }
    entity_key.Destroy(optionalsOnly);
    qos.Destroy(optionalsOnly);

   }

   /// <summary>
   /// Writes into the sample's existing entity_key and qos objects instead of replacing them. With
   /// keysOnly true, only entity_key is copied and the sample's other fields keep their previous
   /// values.
   /// </summary>
   public void FromNative(DomainParticipantDescription sample, bool keysOnly = false) {
    entity_key.FromNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    sample.domain_id = domain_id;
    sample.host_id = host_id;
    sample.process_id = process_id;
    qos.FromNative(sample.qos, keysOnly);

   }

   /// <summary>
   /// Numbers become 0, and nested structs run their own Initialize with the same two flags.
   /// </summary>
   public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
    entity_key.Initialize(allocatePointers, allocateMemory);
    domain_id = 0;
    host_id = 0;
    process_id = 0;
    qos.Initialize(allocatePointers, allocateMemory);

   }

   /// <summary>
   /// Reverse of FromNative: fills this struct from sample. When keysOnly is true it stops after
   /// entity_key and leaves the other fields as they were.
   /// </summary>
   public void ToNative(DomainParticipantDescription sample, bool keysOnly = false) {
    entity_key.ToNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    domain_id = sample.domain_id;
    host_id = sample.host_id;
    process_id = sample.process_id;
    qos.ToNative(sample.qos, keysOnly);

   }
  }

  /// <summary>
  /// Binds DomainParticipantDescription to its unmanaged struct. The constructor builds the
  /// internal (isPublic false) dynamic type at once, while callers of CreateDynamicType(true) get
  /// the public one.
  /// </summary>
  internal class DomainParticipantDescriptionPlugin : InterpretedTypePlugin<DomainParticipantDescription, DomainParticipantDescriptionUnmanaged> {

   internal DomainParticipantDescriptionPlugin ()
    : base("global::renlarex.dds.monitoring.DomainParticipantDescription", true,
           CreateDynamicType(false)) { }

   /// <summary>
   /// isPublic selects both the type factory and the nested entity_key and qos types, so a public
   /// type nests only public types and an internal type only internal ones.
   /// </summary>
   public static DynamicType CreateDynamicType(bool isPublic = true) {
    DynamicTypeFactory tf = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
    TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

    // Ids run 0 to 4 in declaration order. entity_key is the only member with true as its second
    // flag, which matches it being the only field copied under keysOnly.
    StructMember[] members = {
      new StructMember("entity_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, true, false),
      new StructMember("domain_id", tf.GetPrimitiveType<int>(), 1, false, false, false),
      new StructMember("host_id", tf.GetPrimitiveType<uint>(), 2, false, false, false),
      new StructMember("process_id", tf.GetPrimitiveType<uint>(), 3, false, false, false),
      new StructMember("qos", DDSMonitoring.DomainParticipantQosSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false)
    };
    // Marks the type Mutable and gives it the scoped name. CreateTypeWithAccessInfo ties the
    // finished type to DomainParticipantDescriptionUnmanaged.
    return tsf.CreateTypeWithAccessInfo<DomainParticipantDescriptionUnmanaged>(tf.BuildStruct()
            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
            .WithName("renlarex::dds::monitoring::DomainParticipantDescription")
            .AddMembers(members));
   }
  }

  /// <summary>
  /// Extends the participant layout with participant_entity_key, two bounded strings and
  /// tc_serialized_size. Member ids 0 to 8 in TopicDescriptionPlugin.CreateDynamicType follow this
  /// field order.
  /// </summary>
  public struct TopicDescriptionUnmanaged : INativeTopicType<TopicDescription>
  {
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged entity_key;
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged participant_entity_key;
   private int domain_id;
   private uint host_id;
   private uint process_id;
   /// <summary>
   /// Both strings use a bound of 256, the same as tf.CreateString(256) in the type; Initialize and
   /// ToNative both pass that bound.
   /// </summary>
   private NativeString topic_name;
   private NativeString type_name;
   private uint tc_serialized_size;
   private DDSMonitoring.Implementation.TopicQosUnmanaged qos;

   /// <summary>
   /// Unlike the numeric fields, the two NativeString fields are released here, along with both key
   /// structs and qos.
   /// </summary>
   public void Destroy(bool optionalsOnly) {
    if (optionalsOnly) {
     return;
    }
    entity_key.Destroy(optionalsOnly);
    participant_entity_key.Destroy(optionalsOnly);
    topic_name.Destroy();
    type_name.Destroy();
    qos.Destroy(optionalsOnly);

   }

   public void FromNative(TopicDescription sample, bool keysOnly = false) {
    entity_key.FromNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    // participant_entity_key is skipped under keysOnly even though it is a key struct, because
    // only entity_key carries the flag in the member list.
    participant_entity_key.FromNative(sample.participant_entity_key, keysOnly);
    sample.domain_id = domain_id;
    sample.host_id = host_id;
    sample.process_id = process_id;
    sample.topic_name = topic_name.FromNative();
    sample.type_name = type_name.FromNative();
    sample.tc_serialized_size = tc_serialized_size;
    qos.FromNative(sample.qos, keysOnly);

   }

   public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
    entity_key.Initialize(allocatePointers, allocateMemory);
    participant_entity_key.Initialize(allocatePointers, allocateMemory);
    domain_id = 0;
    host_id = 0;
    process_id = 0;
    // Each string is set up with bound 256; allocateMemory is passed on, but allocatePointers is
    // not used for strings.
    topic_name.Initialize(256, allocateMemory);
    type_name.Initialize(256, allocateMemory);
    tc_serialized_size = 0;
    qos.Initialize(allocatePointers, allocateMemory);

   }

   /// <summary>
   /// Copies sample in field order. A null topic_name or type_name throws ArgumentNullException,
   /// but by then entity_key, participant_entity_key and the three numbers have already been
   /// written, so the struct is left partly updated.
   /// </summary>
   public void ToNative(TopicDescription sample, bool keysOnly = false) {
    entity_key.ToNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    participant_entity_key.ToNative(sample.participant_entity_key, keysOnly);
    domain_id = sample.domain_id;
    host_id = sample.host_id;
    process_id = sample.process_id;
    if (sample.topic_name == null) {
     throw new System.ArgumentNullException("topic_name", "Non-optional string topic_name cannot be null.");
    }
    topic_name.ToNative(sample.topic_name, 256);
    if (sample.type_name == null) {
     throw new System.ArgumentNullException("type_name", "Non-optional string type_name cannot be null.");
    }
    type_name.ToNative(sample.type_name, 256);
    tc_serialized_size = sample.tc_serialized_size;
    qos.ToNative(sample.qos, keysOnly);

   }
  }

  /// <summary>
  /// Follows the participant plugin pattern for TopicDescription, which has nine members.
  /// </summary>
  internal class TopicDescriptionPlugin : InterpretedTypePlugin<TopicDescription, TopicDescriptionUnmanaged> {

   internal TopicDescriptionPlugin ()
    : base("global::renlarex.dds.monitoring.TopicDescription", true,
           CreateDynamicType(false)) { }

   public static DynamicType CreateDynamicType(bool isPublic = true) {
    DynamicTypeFactory tf = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
    TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

    // topic_name and type_name are declared with tf.CreateString(256), so this bound must stay
    // equal to the 256 used by TopicDescriptionUnmanaged.
    StructMember[] members = {
      new StructMember("entity_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, true, false),
      new StructMember("participant_entity_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
      new StructMember("domain_id", tf.GetPrimitiveType<int>(), 2, false, false, false),
      new StructMember("host_id", tf.GetPrimitiveType<uint>(), 3, false, false, false),
      new StructMember("process_id", tf.GetPrimitiveType<uint>(), 4, false, false, false),
      new StructMember("topic_name", tf.CreateString(256), 5, false, false, false),
      new StructMember("type_name", tf.CreateString(256), 6, false, false, false),
      new StructMember("tc_serialized_size", tf.GetPrimitiveType<uint>(), 7, false, false, false),
      new StructMember("qos", DDSMonitoring.TopicQosSupport.Instance.GetDynamicTypeInternal(isPublic), 8, false, false, false)
    };
    return tsf.CreateTypeWithAccessInfo<TopicDescriptionUnmanaged>(tf.BuildStruct()
            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
            .WithName("renlarex::dds::monitoring::TopicDescription")
            .AddMembers(members));
   }
  }

  /// <summary>
  /// The participant layout plus participant_entity_key, with PublisherQos as the nested QoS. There
  /// are no strings, so Destroy frees only nested structs.
  /// </summary>
  public struct PublisherDescriptionUnmanaged : INativeTopicType<PublisherDescription>
  {
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged entity_key;
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged participant_entity_key;
   private int domain_id;
   private uint host_id;
   private uint process_id;
   private DDSMonitoring.Implementation.PublisherQosUnmanaged qos;

   public void Destroy(bool optionalsOnly) {
    if (optionalsOnly) {
     return;
    }
    entity_key.Destroy(optionalsOnly);
    participant_entity_key.Destroy(optionalsOnly);
    qos.Destroy(optionalsOnly);

   }

   public void FromNative(PublisherDescription sample, bool keysOnly = false) {
    entity_key.FromNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    participant_entity_key.FromNative(sample.participant_entity_key, keysOnly);
    sample.domain_id = domain_id;
    sample.host_id = host_id;
    sample.process_id = process_id;
    qos.FromNative(sample.qos, keysOnly);

   }

   public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
    entity_key.Initialize(allocatePointers, allocateMemory);
    participant_entity_key.Initialize(allocatePointers, allocateMemory);
    domain_id = 0;
    host_id = 0;
    process_id = 0;
    qos.Initialize(allocatePointers, allocateMemory);

   }

   public void ToNative(PublisherDescription sample, bool keysOnly = false) {
    entity_key.ToNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    participant_entity_key.ToNative(sample.participant_entity_key, keysOnly);
    domain_id = sample.domain_id;
    host_id = sample.host_id;
    process_id = sample.process_id;
    qos.ToNative(sample.qos, keysOnly);

   }
  }

  /// <summary>
  /// Builds PublisherDescription with six members, ids 0 to 5, nesting the PublisherQos type taken
  /// from its support singleton.
  /// </summary>
  internal class PublisherDescriptionPlugin : InterpretedTypePlugin<PublisherDescription, PublisherDescriptionUnmanaged> {

   internal PublisherDescriptionPlugin ()
    : base("global::renlarex.dds.monitoring.PublisherDescription", true,
           CreateDynamicType(false)) { }

   public static DynamicType CreateDynamicType(bool isPublic = true) {
    DynamicTypeFactory tf = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
    TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

    StructMember[] members = {
      new StructMember("entity_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, true, false),
      new StructMember("participant_entity_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
      new StructMember("domain_id", tf.GetPrimitiveType<int>(), 2, false, false, false),
      new StructMember("host_id", tf.GetPrimitiveType<uint>(), 3, false, false, false),
      new StructMember("process_id", tf.GetPrimitiveType<uint>(), 4, false, false, false),
      new StructMember("qos", DDSMonitoring.PublisherQosSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false)
    };
    return tsf.CreateTypeWithAccessInfo<PublisherDescriptionUnmanaged>(tf.BuildStruct()
            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
            .WithName("renlarex::dds::monitoring::PublisherDescription")
            .AddMembers(members));
   }
  }

  /// <summary>
  /// Field-for-field match of PublisherDescriptionUnmanaged; only the nested QoS struct differs,
  /// being SubscriberQos.
  /// </summary>
  public struct SubscriberDescriptionUnmanaged : INativeTopicType<SubscriberDescription>
  {
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged entity_key;
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged participant_entity_key;
   private int domain_id;
   private uint host_id;
   private uint process_id;
   private DDSMonitoring.Implementation.SubscriberQosUnmanaged qos;

   public void Destroy(bool optionalsOnly) {
    if (optionalsOnly) {
     return;
    }
    entity_key.Destroy(optionalsOnly);
    participant_entity_key.Destroy(optionalsOnly);
    qos.Destroy(optionalsOnly);

   }

   public void FromNative(SubscriberDescription sample, bool keysOnly = false) {
    entity_key.FromNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    participant_entity_key.FromNative(sample.participant_entity_key, keysOnly);
    sample.domain_id = domain_id;
    sample.host_id = host_id;
    sample.process_id = process_id;
    qos.FromNative(sample.qos, keysOnly);

   }

   public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
    entity_key.Initialize(allocatePointers, allocateMemory);
    participant_entity_key.Initialize(allocatePointers, allocateMemory);
    domain_id = 0;
    host_id = 0;
    process_id = 0;
    qos.Initialize(allocatePointers, allocateMemory);

   }

   public void ToNative(SubscriberDescription sample, bool keysOnly = false) {
    entity_key.ToNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    participant_entity_key.ToNative(sample.participant_entity_key, keysOnly);
    domain_id = sample.domain_id;
    host_id = sample.host_id;
    process_id = sample.process_id;
    qos.ToNative(sample.qos, keysOnly);

   }
  }

  /// <summary>
  /// Same member list as PublisherDescriptionPlugin, except for the qos type and the type names.
  /// </summary>
  internal class SubscriberDescriptionPlugin : InterpretedTypePlugin<SubscriberDescription, SubscriberDescriptionUnmanaged> {

   internal SubscriberDescriptionPlugin ()
    : base("global::renlarex.dds.monitoring.SubscriberDescription", true,
           CreateDynamicType(false)) { }

   public static DynamicType CreateDynamicType(bool isPublic = true) {
    DynamicTypeFactory tf = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
    TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

    StructMember[] members = {
      new StructMember("entity_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, true, false),
      new StructMember("participant_entity_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
      new StructMember("domain_id", tf.GetPrimitiveType<int>(), 2, false, false, false),
      new StructMember("host_id", tf.GetPrimitiveType<uint>(), 3, false, false, false),
      new StructMember("process_id", tf.GetPrimitiveType<uint>(), 4, false, false, false),
      new StructMember("qos", DDSMonitoring.SubscriberQosSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false)
    };
    return tsf.CreateTypeWithAccessInfo<SubscriberDescriptionUnmanaged>(tf.BuildStruct()
            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
            .WithName("renlarex::dds::monitoring::SubscriberDescription")
            .AddMembers(members));
   }
  }

  /// <summary>
  /// Reader description with three key structs, a boolean stored as a byte, two strings bounded at
  /// 256 and three signed size fields. Here type_name comes before topic_name, the reverse of
  /// TopicDescriptionUnmanaged.
  /// </summary>
  public struct DataReaderDescriptionUnmanaged : INativeTopicType<DataReaderDescription>
  {
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged entity_key;
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged subscriber_entity_key;
   private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged topic_entity_key;
   /// <summary>
   /// Stores the boolean as one byte; the Convert calls in FromNative and ToNative handle the
   /// mapping.
   /// </summary>
   private byte is_content_filtered;
   private int domain_id;
   private uint host_id;
   private uint process_id;
   private NativeString type_name;
   private NativeString topic_name;
   private int serialized_sample_max_size;
   private int serialized_sample_min_size;
   private int serialized_key_max_size;
   private DDSMonitoring.Implementation.DataReaderQosUnmanaged qos;

   /// <summary>
   /// Releases the three key structs, both strings and qos; the numeric and byte fields own
   /// nothing.
   /// </summary>
   public void Destroy(bool optionalsOnly) {
    if (optionalsOnly) {
     return;
    }
    entity_key.Destroy(optionalsOnly);
    subscriber_entity_key.Destroy(optionalsOnly);
    topic_entity_key.Destroy(optionalsOnly);
    type_name.Destroy();
    topic_name.Destroy();
    qos.Destroy(optionalsOnly);

   }

   public void FromNative(DataReaderDescription sample, bool keysOnly = false) {
    entity_key.FromNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    subscriber_entity_key.FromNative(sample.subscriber_entity_key, keysOnly);
    topic_entity_key.FromNative(sample.topic_entity_key, keysOnly);
    // Convert.ToBoolean treats any nonzero byte as true, so a native value of 2 reads back as true
    // and only 0 gives false.
    sample.is_content_filtered = System.Convert.ToBoolean(is_content_filtered);
    sample.domain_id = domain_id;
    sample.host_id = host_id;
    sample.process_id = process_id;
    sample.type_name = type_name.FromNative();
    sample.topic_name = topic_name.FromNative();
    sample.serialized_sample_max_size = serialized_sample_max_size;
    sample.serialized_sample_min_size = serialized_sample_min_size;
    sample.serialized_key_max_size = serialized_key_max_size;
    qos.FromNative(sample.qos, keysOnly);

   }

   public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
    entity_key.Initialize(allocatePointers, allocateMemory);
    subscriber_entity_key.Initialize(allocatePointers, allocateMemory);
    topic_entity_key.Initialize(allocatePointers, allocateMemory);
    // A 0 here reads back through FromNative as false.
    is_content_filtered = 0;
    domain_id = 0;
    host_id = 0;
    process_id = 0;
    type_name.Initialize(256, allocateMemory);
    topic_name.Initialize(256, allocateMemory);
    serialized_sample_max_size = 0;
    serialized_sample_min_size = 0;
    serialized_key_max_size = 0;
    qos.Initialize(allocatePointers, allocateMemory);

   }

   /// <summary>
   /// Strings are checked for null just before each is converted, so a null topic_name throws after
   /// type_name has already been stored.
   /// </summary>
   public void ToNative(DataReaderDescription sample, bool keysOnly = false) {
    entity_key.ToNative(sample.entity_key, keysOnly);
    if (keysOnly) {
     return;
    }
    subscriber_entity_key.ToNative(sample.subscriber_entity_key, keysOnly);
    topic_entity_key.ToNative(sample.topic_entity_key, keysOnly);
    // Convert.ToByte maps true to 1 and false to 0.
    is_content_filtered = System.Convert.ToByte(sample.is_content_filtered);
    domain_id = sample.domain_id;
    host_id = sample.host_id;
    process_id = sample.process_id;
    if (sample.type_name == null) {
     throw new System.ArgumentNullException("type_name", "Non-optional string type_name cannot be null.");
    }
    type_name.ToNative(sample.type_name, 256);
    if (sample.topic_name == null) {
     throw new System.ArgumentNullException("topic_name", "Non-optional string topic_name cannot be null.");
    }
    topic_name.ToNative(sample.topic_name, 256);
    serialized_sample_max_size = sample.serialized_sample_max_size;
    serialized_sample_min_size = sample.serialized_sample_min_size;
    serialized_key_max_size = sample.serialized_key_max_size;
    qos.ToNative(sample.qos, keysOnly);

   }
  }
 }
}
