/*
 * Defines the native side of the data model: enum plugins that build named enum dynamic types,
 * and, for each struct type, an Unmanaged struct that copies a sample to and from native memory
 * together with a plugin that builds the struct's dynamic type. A plugin's constructor builds its
 * own type with isPublic: false, while callers can request the public variant through the same
 * CreateDynamicType. The Unmanaged structs expose Initialize, ToNative, FromNative and Destroy,
 * and composite ones forward each call to the fields that are themselves Unmanaged structs. Key
 * members are converted first, so a keysOnly call can stop right after them.
 */
namespace DradeZa.Feed.DataModel.Implementation
{
    /// <summary>
    /// Enum plugin whose constructor hands the base the internal variant (isPublic: false) of the
    /// MarkerCodeKind type built below.
    /// </summary>
    internal class MarkerCodeKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin. EnumTypePlugin
    {
        public MarkerCodeKindPlugin() : base(global::DradeZa.Feed.DataModel.Implementation.MarkerCodeKindPlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        /// <summary>
        /// Takes the factory that matches isPublic and builds an enum of 19 members numbered 0 to
        /// 18 in order. UNDEFINED is 0, the value MarkerUnmanaged.Initialize puts in Code. Samples
        /// carry these numbers, so an existing name must keep its number. Extensible marks the type
        /// as one whose member list may grow.
        /// </summary>
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory
                .BuildEnum().WithName("DradeZa::Feed::DataModel::MarkerCodeKind")
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("UNDEFINED",0))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("STARTLIST",1))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("START",2))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("BREAK",3))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("RESTART",4))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("FINISH",5))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("OFFICIAL",6))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("FALSESTART",7))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("FIRST",8))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("LAST",9))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("HOME",10))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("AWAY",11))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("READY",12))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("DONE",13))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("IRM",14))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("FREE",15))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("ACTION",16))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("UPDATE",17))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("PRIORITY",18))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
        }
    }

    /// <summary>
    /// Enum plugin for MarkerTypeKind, with 8 members numbered 0 to 7. UNDEFINED (0) is the value
    /// MarkerUnmanaged.Initialize gives Type, and Marker's plugin marks Type as part of the key.
    /// </summary>
    internal class MarkerTypeKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin. EnumTypePlugin
    {
        public MarkerTypeKindPlugin() : base(global::DradeZa.Feed.DataModel.Implementation.MarkerTypeKindPlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory
                .BuildEnum().WithName("DradeZa::Feed::DataModel::MarkerTypeKind")
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("UNDEFINED",0))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("UNIT",1))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("PERIOD",2))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("COMPETITOR",3))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("INT",4))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("SCORE",5))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("SPECIAL",6))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("RCF",7))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
        }
    }

    /// <summary>
    /// Enum plugin for ParticipantTypeKind: 6 members numbered 0 to 5, with UNDEFINED at 0, built
    /// the same way and marked Extensible.
    /// </summary>
    internal class ParticipantTypeKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin. EnumTypePlugin
    {
        public ParticipantTypeKindPlugin() : base(global::DradeZa.Feed.DataModel.Implementation.ParticipantTypeKindPlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory
                .BuildEnum().WithName("DradeZa::Feed::DataModel::ParticipantTypeKind")
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("UNDEFINED",0))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("PUBLISHER",1))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("SUBSCRIBER",2))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("PLAYER",3))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("RECORDER",4))
                .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("REPLICATOR",5))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
        }
    }

    /// <summary>
    /// Native copy of DataContractConfiguration: three bounded strings, none of them key or
    /// optional. As a result, keysOnly has no effect here, and optionalsOnly only makes Destroy
    /// return early.
    /// </summary>
    public struct DataContractConfigurationUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.DataModel.DataContractConfiguration>
    {
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString Name;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString FullName;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString Version;

        public void Destroy(bool optionalsOnly)
        {
            // optionalsOnly asks Destroy to free only optional members. This type has none, so it
            // returns at once and the three strings stay allocated.
            if (optionalsOnly)
            {
                return;
            }
            this.Name.Destroy();
            this.FullName.Destroy();
            this.Version.Destroy();
        }

        /// <summary>
        /// keysOnly is ignored: the type has no key, so all three strings are always read back into
        /// the sample.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.DataModel.DataContractConfiguration sample, bool keysOnly = false)
        {
            sample.Name =  this.Name.FromNative();
            sample.FullName =  this.FullName.FromNative();
            sample.Version =  this.Version.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Capacities 255, 255 and 64 equal the CreateString bounds of Name, FullName and
            // Version in the plugin's member list; change both places together.
            this.Name.Initialize(255, allocateMemory);
            this.FullName.Initialize(255, allocateMemory);
            this.Version.Initialize(64, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.DataModel.DataContractConfiguration sample, bool keysOnly = false)
        {
            // Strings are checked and copied one at a time. A null FullName therefore throws after
            // Name has already been written, and a caller that catches the exception is left
            // holding a partly filled struct.
            if (sample.Name == null)
            {
                throw new System.ArgumentNullException("Name", "Non-optional string Name cannot be null.");
            }            
            this.Name.ToNative(sample.Name, 255);
            if (sample.FullName == null)
            {
                throw new System.ArgumentNullException("FullName", "Non-optional string FullName cannot be null.");
            }            
            this.FullName.ToNative(sample.FullName, 255);
            if (sample.Version == null)
            {
                throw new System.ArgumentNullException("Version", "Non-optional string Version cannot be null.");
            }            
            this.Version.ToNative(sample.Version, 64);
        }
    }

    /// <summary>
    /// Declared isKeyed: false, as the type has no key member.
    /// </summary>
    internal class DataContractConfigurationPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.DataModel.DataContractConfiguration, DataContractConfigurationUnmanaged>
    {
        internal DataContractConfigurationPlugin() : base(
            "global::DradeZa.Feed.DataModel.DataContractConfiguration",
            isKeyed: false,
            global::DradeZa.Feed.DataModel.Implementation.DataContractConfigurationPlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            global::Renlarex.Types.Dynamic.StructMember[] __members = new global::Renlarex.Types.Dynamic.StructMember[] {
                new global::Renlarex.Types.Dynamic.StructMember("Name", typeFactory.CreateString(255), 0, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("FullName", typeFactory.CreateString(255), 1, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("Version", typeFactory.CreateString(64), 2, false, false, false)};
            global::Renlarex.Types.Dynamic.DynamicType __dynamicType = typeSupportFactory.CreateTypeWithAccessInfo<DradeZa.Feed.DataModel.Implementation.DataContractConfigurationUnmanaged>(typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::DataModel::DataContractConfiguration")
                .AddMembers(__members));
            return __dynamicType;
        }
    }

    /// <summary>
    /// Native copy of Heartbeat. ParticipantId is the key: it carries the key flag in
    /// HeartbeatPlugin's member list and is handled first in both directions.
    /// </summary>
    public struct HeartbeatUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.DataModel.Heartbeat>
    {
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParticipantId;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString TimeStamp;
        private int CycleDuration;

        public void Destroy(bool optionalsOnly)
        {
            // There is no optional member, so optionalsOnly frees nothing. CycleDuration is a
            // plain int and never needs releasing.
            if (optionalsOnly)
            {
                return;
            }
            this.ParticipantId.Destroy();
            this.TimeStamp.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.DataModel.Heartbeat sample, bool keysOnly = false)
        {
            sample.ParticipantId =  this.ParticipantId.FromNative();
            // In a keysOnly read only ParticipantId reaches the sample; TimeStamp and
            // CycleDuration keep whatever values the sample already held.
            if (keysOnly)
            {
                return;
            }
            sample.TimeStamp =  this.TimeStamp.FromNative();
            sample.CycleDuration = this.CycleDuration;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // 64 and 32 equal the CreateString bounds of ParticipantId and TimeStamp in
            // HeartbeatPlugin. CycleDuration starts at 0.
            this.ParticipantId.Initialize(64, allocateMemory);
            this.TimeStamp.Initialize(32, allocateMemory);
            this.CycleDuration = 0;
        }

        public void ToNative(global::DradeZa.Feed.DataModel.Heartbeat sample, bool keysOnly = false)
        {
            if (sample.ParticipantId == null)
            {
                throw new System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }            
            this.ParticipantId.ToNative(sample.ParticipantId, 64);
            // By this point the key has been validated and copied. A keysOnly write skips the
            // TimeStamp null check, so a sample with only ParticipantId set is accepted.
            if (keysOnly)
            {
                return;
            }
            if (sample.TimeStamp == null)
            {
                throw new System.ArgumentNullException("TimeStamp", "Non-optional string TimeStamp cannot be null.");
            }            
            this.TimeStamp.ToNative(sample.TimeStamp, 32);
            this.CycleDuration = sample.CycleDuration;
        }
    }

    /// <summary>
    /// Declared keyed because ParticipantId sets the key flag in the member list below.
    /// </summary>
    internal class HeartbeatPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.DataModel.Heartbeat, HeartbeatUnmanaged>
    {
        internal HeartbeatPlugin() : base(
            "global::DradeZa.Feed.DataModel.Heartbeat",
            isKeyed: true,
            global::DradeZa.Feed.DataModel.Implementation.HeartbeatPlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // After each member's type come its index and three flags. Only ParticipantId sets the
            // middle flag, and it is the same member that ToNative and FromNative handle before
            // the keysOnly return. Indices 0 to 2 follow the field order of HeartbeatUnmanaged.
            global::Renlarex.Types.Dynamic.StructMember[] __members = new global::Renlarex.Types.Dynamic.StructMember[] {
                new global::Renlarex.Types.Dynamic.StructMember("ParticipantId", typeFactory.CreateString(64), 0, false, true, false),
                new global::Renlarex.Types.Dynamic.StructMember("TimeStamp", typeFactory.CreateString(32), 1, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("CycleDuration", typeFactory.GetPrimitiveType<System.Int32>(), 2, false, false, false)};
            global::Renlarex.Types.Dynamic.DynamicType __dynamicType = typeSupportFactory.CreateTypeWithAccessInfo<DradeZa.Feed.DataModel.Implementation.HeartbeatUnmanaged>(typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::DataModel::Heartbeat")
                .AddMembers(__members));
            return __dynamicType;
        }
    }

    /// <summary>
    /// Has no field of its own, only two nested Unmanaged structs; every method forwards to StfTime
    /// first, then TimeCode.
    /// </summary>
    public struct RealTimeUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.DataModel.RealTime>
    {
        private global::DradeZa.Feed.DataModel.Implementation.StfTimeUnmanaged StfTime;
        private global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodeUnmanaged TimeCode;

        /// <summary>
        /// Passes optionalsOnly through unchanged, so each nested struct decides for itself what to
        /// free.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
        }

        public void FromNative(global::DradeZa.Feed.DataModel.RealTime sample, bool keysOnly = false)
        {
            // keysOnly is not forwarded. RealTime is unkeyed, so the nested parts are always read
            // in full with false. The nested FromNative fills the objects already held in
            // sample.StfTime and sample.TimeCode rather than assigning new ones.
            this.StfTime.FromNative(sample.StfTime, false);
            this.TimeCode.FromNative(sample.TimeCode, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.DataModel.RealTime sample, bool keysOnly = false)
        {
            // As in FromNative, false is passed for the nested parts regardless of keysOnly, and
            // sample.StfTime and sample.TimeCode are handed on without a null check here.
            this.StfTime.ToNative(sample.StfTime, false);
            this.TimeCode.ToNative(sample.TimeCode, false);
        }
    }

    internal class RealTimePlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.DataModel.RealTime, RealTimeUnmanaged>
    {
        /// <summary>
        /// Unkeyed: neither member in the list below sets the key flag.
        /// </summary>
        internal RealTimePlugin() : base(
            "global::DradeZa.Feed.DataModel.RealTime",
            isKeyed: false,
            global::DradeZa.Feed.DataModel.Implementation.RealTimePlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member types come from the StfTime and QuamemexTimeCode support Instances, requested
            // with this call's isPublic, so building RealTime reads both Instances. Indices 0 and
            // 1 follow the field order of RealTimeUnmanaged.
            global::Renlarex.Types.Dynamic.StructMember[] __members = new global::Renlarex.Types.Dynamic.StructMember[] {
                new global::Renlarex.Types.Dynamic.StructMember("StfTime", global::DradeZa.Feed.DataModel.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("TimeCode", global::DradeZa.Feed.DataModel.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)};
            global::Renlarex.Types.Dynamic.DynamicType __dynamicType = typeSupportFactory.CreateTypeWithAccessInfo<DradeZa.Feed.DataModel.Implementation.RealTimeUnmanaged>(typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::DataModel::RealTime")
                .AddMembers(__members));
            return __dynamicType;
        }
    }

    /// <summary>
    /// Native copy of Marker. The key is made of Type, Code and Value together, and Description is
    /// the one member handled through the Optional string methods.
    /// </summary>
    public struct MarkerUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.DataModel.Marker>
    {
        private global::DradeZa.Feed.DataModel.Implementation.StfTimeUnmanaged StfTime;
        private global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodeUnmanaged TimeCode;
        private global::DradeZa.Feed.DataModel.MarkerTypeKind Type;
        private global::DradeZa.Feed.DataModel.MarkerCodeKind Code;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString Value;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString Description;

        public void Destroy(bool optionalsOnly)
        {
            // Nested parts receive the flag. Description is freed whether optionalsOnly is true or
            // false, while Value is freed only on a full Destroy.
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            this.Description.Destroy();
            if (optionalsOnly)
            {
                return;
            }
            this.Value.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.DataModel.Marker sample, bool keysOnly = false)
        {
            // Key members come first: Type and Code are plain enum copies and Value is a string,
            // so a keysOnly read fills exactly these three.
            sample.Type = this.Type;
            sample.Code = this.Code;
            sample.Value =  this.Value.FromNative();
            if (keysOnly)
            {
                return;
            }
            // keysOnly is always false at this point, because the true case has already returned.
            // The nested FromNative fills the existing sample.StfTime and sample.TimeCode objects.
            this.StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            // Description is read through FromNativeOptional, which matches the last flag it sets
            // in MarkerPlugin's member list.
            sample.Description =  this.Description.FromNativeOptional();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            // Type and Code start at UNDEFINED, which is 0 in both enum plugins above. Value gets
            // capacity 128, and Description is given no capacity here.
            this.Type = global::DradeZa.Feed.DataModel.MarkerTypeKind.UNDEFINED;
            this.Code = global::DradeZa.Feed.DataModel.MarkerCodeKind.UNDEFINED;
            this.Value.Initialize(128, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.DataModel.Marker sample, bool keysOnly = false)
        {
            this.Type = sample.Type;
            this.Code = sample.Code;
            // Type and Code are value types and need no check. Value, the only string in the key,
            // throws on null before anything past the key is written.
            if (sample.Value == null)
            {
                throw new System.ArgumentNullException("Value", "Non-optional string Value cannot be null.");
            }            
            this.Value.ToNative(sample.Value, 128);
            if (keysOnly)
            {
                return;
            }
            this.StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Description is written with bound 256, matching its CreateString, and without the
            // null check the mandatory strings get.
            this.Description.ToNativeOptional(sample.Description, 256);
        }
    }

    internal class MarkerPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.DataModel.Marker, MarkerUnmanaged>
    {
        /// <summary>
        /// Keyed, because Type, Code and Value set the key flag in the list below.
        /// </summary>
        internal MarkerPlugin() : base(
            "global::DradeZa.Feed.DataModel.Marker",
            isKeyed: true,
            global::DradeZa.Feed.DataModel.Implementation.MarkerPlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Type, Code and Value set the key flag. Description alone sets the last flag, and it
            // is the member converted with the Optional methods. The enum member types come from
            // the MarkerTypeKind and MarkerCodeKind support Instances, and the indices 0 to 5
            // follow MarkerUnmanaged's field order.
            global::Renlarex.Types.Dynamic.StructMember[] __members = new global::Renlarex.Types.Dynamic.StructMember[] {
                new global::Renlarex.Types.Dynamic.StructMember("StfTime", global::DradeZa.Feed.DataModel.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("TimeCode", global::DradeZa.Feed.DataModel.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("Type", MarkerTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, true, false),
                new global::Renlarex.Types.Dynamic.StructMember("Code", MarkerCodeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, true, false),
                new global::Renlarex.Types.Dynamic.StructMember("Value", typeFactory.CreateString(128), 4, false, true, false),
                new global::Renlarex.Types.Dynamic.StructMember("Description", typeFactory.CreateString(256), 5, false, false, true)};
            global::Renlarex.Types.Dynamic.DynamicType __dynamicType = typeSupportFactory.CreateTypeWithAccessInfo<DradeZa.Feed.DataModel.Implementation.MarkerUnmanaged>(typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::DataModel::Marker")
                .AddMembers(__members));
            return __dynamicType;
        }
    }

    /// <summary>
    /// Native copy of MonitoringEndpoint: keyed by ParticipantId, with nested StfTime and TimeCode,
    /// and ParticipantName as a mandatory string.
    /// </summary>
    public struct MonitoringEndpointUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.DataModel.MonitoringEndpoint>
    {
        private global::DradeZa.Feed.DataModel.Implementation.StfTimeUnmanaged StfTime;
        private global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParticipantId;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParticipantName;

        public void Destroy(bool optionalsOnly)
        {
            // The nested structs receive the flag first. Both strings are mandatory, so
            // optionalsOnly leaves them allocated.
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            this.ParticipantId.Destroy();
            this.ParticipantName.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.DataModel.MonitoringEndpoint sample, bool keysOnly = false)
        {
            // The key is read first; a keysOnly read stops here, leaving the nested objects and
            // ParticipantName in the sample untouched.
            sample.ParticipantId =  this.ParticipantId.FromNative();
            if (keysOnly)
            {
                return;
            }
            this.StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.ParticipantName =  this.ParticipantName.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            // 64 and 255 equal the CreateString bounds of ParticipantId and ParticipantName in
            // MonitoringEndpointPlugin.
            this.ParticipantId.Initialize(64, allocateMemory);
            this.ParticipantName.Initialize(255, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.DataModel.MonitoringEndpoint sample, bool keysOnly = false)
        {
            if (sample.ParticipantId == null)
            {
                throw new System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }            
            this.ParticipantId.ToNative(sample.ParticipantId, 64);
            if (keysOnly)
            {
                return;
            }
            this.StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            // ParticipantName is checked only after the nested structs have been written, so a
            // null name throws with ParticipantId, StfTime and TimeCode already copied.
            if (sample.ParticipantName == null)
            {
                throw new System.ArgumentNullException("ParticipantName", "Non-optional string ParticipantName cannot be null.");
            }            
            this.ParticipantName.ToNative(sample.ParticipantName, 255);
        }
    }

    internal class MonitoringEndpointPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.DataModel.MonitoringEndpoint, MonitoringEndpointUnmanaged>
    {
        /// <summary>
        /// Keyed, because ParticipantId sets the key flag in the list below.
        /// </summary>
        internal MonitoringEndpointPlugin() : base(
            "global::DradeZa.Feed.DataModel.MonitoringEndpoint",
            isKeyed: true,
            global::DradeZa.Feed.DataModel.Implementation.MonitoringEndpointPlugin.CreateDynamicType(isPublic: false))
        {
        }
        
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Only ParticipantId sets the key flag, and no member sets the last flag. Indices 0 to
            // 3 follow the field order of MonitoringEndpointUnmanaged.
            global::Renlarex.Types.Dynamic.StructMember[] __members = new global::Renlarex.Types.Dynamic.StructMember[] {
                new global::Renlarex.Types.Dynamic.StructMember("StfTime", global::DradeZa.Feed.DataModel.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("TimeCode", global::DradeZa.Feed.DataModel.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new global::Renlarex.Types.Dynamic.StructMember("ParticipantId", typeFactory.CreateString(64), 2, false, true, false),
                new global::Renlarex.Types.Dynamic.StructMember("ParticipantName", typeFactory.CreateString(255), 3, false, false, false)};
            global::Renlarex.Types.Dynamic.DynamicType __dynamicType = typeSupportFactory.CreateTypeWithAccessInfo<DradeZa.Feed.DataModel.Implementation.MonitoringEndpointUnmanaged>(typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::DataModel::MonitoringEndpoint")
                .AddMembers(__members));
            return __dynamicType;
        }
    }

    /// <summary>
    /// Native copy of MonitoringEndpointBusDetails. ParticipantId is its only string and the key;
    /// the three floats are copied as they are, and the send and receive statistics pass through
    /// nested Unmanaged structs.
    /// </summary>
    public struct MonitoringEndpointBusDetailsUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.DataModel.MonitoringEndpointBusDetails>
    {
        private global::DradeZa.Feed.DataModel.Implementation.StfTimeUnmanaged StfTime;
        private global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParticipantId;
        private float KbSent;
        private float KbReceived;
        private float MemoryUsage;
        private global::DradeZa.Feed.DataModel.Implementation.MonitoringEndpointBusStatisticsUnmanaged SendStatistics;
        private global::DradeZa.Feed.DataModel.Implementation.MonitoringEndpointBusStatisticsUnmanaged ReceiveStatistics;
        /// <summary>
        /// Holds the bool as a byte: ToNative stores 0 or 1, and FromNative treats any nonzero byte
        /// as true.
        /// </summary>
        private byte IsMaster;

        public void Destroy(bool optionalsOnly)
        {
            // All four nested structs receive the flag. ParticipantId is mandatory and is freed
            // only on a full Destroy, while the floats and IsMaster need no release.
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            this.SendStatistics.Destroy(optionalsOnly);
            this.ReceiveStatistics.Destroy(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            this.ParticipantId.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.DataModel.MonitoringEndpointBusDetails sample, bool keysOnly = false)
        {
            // A keysOnly read fills only ParticipantId and leaves every other member of the sample
            // as it was.
            sample.ParticipantId =  this.ParticipantId.FromNative();
            if (keysOnly)
            {
                return;
            }
            this.StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.KbSent = this.KbSent;
            sample.KbReceived = this.KbReceived;
            sample.MemoryUsage = this.MemoryUsage;
            // As with StfTime, the statistics are filled into the objects already held in
            // sample.SendStatistics and sample.ReceiveStatistics; keysOnly is always false here.
            this.SendStatistics.FromNative(sample.SendStatistics, keysOnly);
            this.ReceiveStatistics.FromNative(sample.ReceiveStatistics, keysOnly);
            // Any nonzero byte counts as true: a native 1, or another nonzero value such as 2,
            // gives true, and only 0 gives false.
            sample.IsMaster =this.IsMaster != 0;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            this.ParticipantId.Initialize(64, allocateMemory);
            // The floats, and below them IsMaster, start at 0; IsMaster at 0 reads back as false.
            this.KbSent = 0;
            this.KbReceived = 0;
            this.MemoryUsage = 0;
            this.SendStatistics.Initialize(allocatePointers, allocateMemory);
            this.ReceiveStatistics.Initialize(allocatePointers, allocateMemory);
            this.IsMaster = 0;
        }

        public void ToNative(global::DradeZa.Feed.DataModel.MonitoringEndpointBusDetails sample, bool keysOnly = false)
        {
            if (sample.ParticipantId == null)
            {
                throw new System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }            
            // ParticipantId is the only member written before the keysOnly return; as in the other
            // structs, a null value throws before anything is copied.
            this.ParticipantId.ToNative(sample.ParticipantId, 64);
            if (keysOnly)
            {
                return;
            }
            this.StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            this.KbSent = sample.KbSent;
            this.KbReceived = sample.KbReceived;
            this.MemoryUsage = sample.MemoryUsage;
            this.SendStatistics.ToNative(sample.SendStatistics, keysOnly);
            this.ReceiveStatistics.ToNative(sample.ReceiveStatistics, keysOnly);
            // Convert.ToByte maps true to 1 and false to 0, and FromNative maps those values back
            // to the same bools.
            this.IsMaster = System.Convert.ToByte(sample.IsMaster);
        }
    }
}
