/*
 * Defines two DDS samples, an endpoint's operation mode and a participant's serialized
 * configuration, plus the support and plugin types that move them to and from native memory. Each
 * sample class holds a StfTime, a QuamemexTimeCode and its own fields, and offers deep copy, value
 * equality and a ToString that goes through its TypeSupport singleton. Each TypeSupport pairs a
 * plugin with a lazily built dynamic type, and each Unmanaged struct copies fields one by one
 * through Initialize, ToNative, FromNative and Destroy. Only ParticipantConfigurationExtended has
 * a key, Id, which its filter and the keysOnly paths copy alone.
 */
namespace DradeZa.Feed.DataModel {

    /// <summary>
    /// Mode of an Endpoint
    /// </summary>
    [RealTimeAttribute()]
    public class MonitoringEndpointMode : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<DradeZa.Feed.DataModel.MonitoringEndpointMode> {
        
        /// <summary>
        /// The system time associated with this sample.
        /// </summary>
        public DradeZa.Feed.DataModel.StfTime StfTime { get; set; }

        /// <summary>
        /// The quamemex time code associated with this sample.
        /// </summary>
        public DradeZa.Feed.DataModel.QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// The id of the participant that publish this sample.
        /// </summary>
        [Omg.Types.BoundAttribute(64)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// The Mode of the endpoint
        /// </summary>
        public DradeZa.Feed.DataModel.EndpointMode OperationMode { get; set; }

        /// <summary>
        /// Constructor method with no parameters.
        /// </summary>
        public MonitoringEndpointMode() {
            // The no-argument constructor allocates fresh StfTime and QuamemexTimeCode instances,
            // so a default-built sample does not start without its nested time parts;
            // ParticipantId is already the empty string from its property initializer.
            StfTime = new DradeZa.Feed.DataModel.StfTime();
            TimeCode = new DradeZa.Feed.DataModel.QuamemexTimeCode();
            // UNDEFINED has value 0, the same as default(EndpointMode), so this assignment and the
            // field's default agree.
            OperationMode = EndpointMode.UNDEFINED;
        }

        /// <summary>
        /// Constructor method with all the fields as parameters.
        /// </summary>
        public MonitoringEndpointMode(
                DradeZa.Feed.DataModel.StfTime StfTime, 
                DradeZa.Feed.DataModel.QuamemexTimeCode TimeCode, 
                string ParticipantId, 
                DradeZa.Feed.DataModel.EndpointMode OperationMode) {
            // Each argument is assigned directly with no null check, so a null ParticipantId is
            // accepted here and is only rejected later by
            // MonitoringEndpointModeUnmanaged.ToNative.
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.OperationMode = OperationMode;
        }

        /// <summary>
        /// Copy Constructor method (Makes a deep copy).
        /// </summary>
        public MonitoringEndpointMode(DradeZa.Feed.DataModel.MonitoringEndpointMode other) {
            // With a null source the constructor returns early. ParticipantId keeps its
            // empty-string initializer and OperationMode stays at UNDEFINED (0). StfTime and
            // TimeCode stay unassigned because the no-argument constructor is not chained.
            if (other == null) {
                return;
            }
            // The nested time values are rebuilt through their own copy constructors instead of
            // being assigned from the source. ParticipantId can be assigned directly because .NET
            // strings are immutable.
            StfTime = new DradeZa.Feed.DataModel.StfTime(other.StfTime);
            TimeCode = new DradeZa.Feed.DataModel.QuamemexTimeCode(other.TimeCode);
            ParticipantId = other.ParticipantId;
            OperationMode = other.OperationMode;
        }

        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public System.Object Clone() {
            // Clone goes through the copy constructor and returns the copy typed as object, so
            // callers cast it back to MonitoringEndpointMode.
            return new DradeZa.Feed.DataModel.MonitoringEndpointMode(this);
        }

        /// <summary>
        /// Override of hashCode.
        /// Generates a hash code based on the object fields
        /// </summary>
        public override int GetHashCode() {
            // Combines the same four fields, in the same order, that Equals compares. Two samples
            // that Equals treats as equal therefore hash alike, as long as StfTime and
            // QuamemexTimeCode keep their own Equals and GetHashCode consistent.
            var hash = new System.HashCode();
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(ParticipantId);
            hash.Add(OperationMode);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Override of equals
        /// </summary>
        public bool Equals(DradeZa.Feed.DataModel.MonitoringEndpointMode other) {
            // This is a reference comparison, because the class declares no == operator; a null
            // argument is simply unequal.
            if (other == null) {
                return false;
            }

            // When both references are the same object, the field comparisons are skipped.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Fields are compared in declaration order, and && stops at the first difference.
            // ParticipantId uses string.Equals, which is ordinal and case-sensitive, so "abc" and
            // "ABC" count as different.
            return ( StfTime.Equals(other.StfTime) &&
                 TimeCode.Equals(other.TimeCode) &&
                 ParticipantId.Equals(other.ParticipantId) &&
                 OperationMode.Equals(other.OperationMode) );
        }

        public override bool Equals(object obj) {
            // The as cast yields null for any other type, and the typed overload turns that null
            // into false; for example, comparing with a ParticipantConfigurationExtended returns
            // false.
            return Equals(obj as DradeZa.Feed.DataModel.MonitoringEndpointMode);
        }

        /// <summary>
        /// Returns a String that represents the current Data type.
        /// </summary>
        public override string ToString() {
            // Formatting is delegated to the MonitoringEndpointModeSupport singleton. The first
            // ToString call therefore triggers that class's static initialization through the
            // service environment.
            return DradeZa.Feed.DataModel.MonitoringEndpointModeSupport.Instance.ToString(this);
        }

    }

    /// <summary>
    /// Generic extended participant configuration sample
    /// </summary>
    [StateInfoAttribute()]
    public class ParticipantConfigurationExtended : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<DradeZa.Feed.DataModel.ParticipantConfigurationExtended> {
        
        /// <summary>
        /// The system time associated with this sample.
        /// </summary>
        public DradeZa.Feed.DataModel.StfTime StfTime { get; set; }

        /// <summary>
        /// The quamemex time code associated with this sample.
        /// </summary>
        public DradeZa.Feed.DataModel.QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// The identifier of this sample.
        /// </summary>
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(128)]
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// The software json serialized configuration of the participant
        /// </summary>
        [Omg.Types.BoundAttribute(-1)]
        public string SerializedConfiguration { get; set; } = string.Empty;

        /// <summary>
        /// Constructor method with no parameters.
        /// </summary>
        public ParticipantConfigurationExtended() {
            // StfTime and TimeCode get fresh default instances; Id and SerializedConfiguration
            // start as empty strings from their initializers.
            StfTime = new DradeZa.Feed.DataModel.StfTime();
            TimeCode = new DradeZa.Feed.DataModel.QuamemexTimeCode();
        }

        /// <summary>
        /// Constructor method with all the fields as parameters.
        /// </summary>
        public ParticipantConfigurationExtended(
                DradeZa.Feed.DataModel.StfTime StfTime, 
                DradeZa.Feed.DataModel.QuamemexTimeCode TimeCode, 
                string Id, 
                string SerializedConfiguration) {
            // Arguments are stored unchecked. A null Id or SerializedConfiguration is only
            // rejected when ParticipantConfigurationExtendedUnmanaged.ToNative converts the
            // sample.
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.Id = Id;
            this.SerializedConfiguration = SerializedConfiguration;
        }

        /// <summary>
        /// Copy Constructor method (Makes a deep copy).
        /// </summary>
        public ParticipantConfigurationExtended(DradeZa.Feed.DataModel.ParticipantConfigurationExtended other) {
            // With a null source, Id and SerializedConfiguration keep their empty-string
            // initializers, while StfTime and TimeCode stay unassigned.
            if (other == null) {
                return;
            }
            // The nested times are rebuilt through their copy constructors; both strings are
            // immutable and are assigned directly.
            StfTime = new DradeZa.Feed.DataModel.StfTime(other.StfTime);
            TimeCode = new DradeZa.Feed.DataModel.QuamemexTimeCode(other.TimeCode);
            Id = other.Id;
            SerializedConfiguration = other.SerializedConfiguration;
        }

        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public System.Object Clone() {
            return new DradeZa.Feed.DataModel.ParticipantConfigurationExtended(this);
        }

        /// <summary>
        /// Override of hashCode.
        /// Generates a hash code based on the object fields
        /// </summary>
        public override int GetHashCode() {
            // The whole SerializedConfiguration text is hashed, so hashing cost grows with the
            // length of the configuration.
            var hash = new System.HashCode();
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(Id);
            hash.Add(SerializedConfiguration);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Override of equals
        /// </summary>
        public bool Equals(DradeZa.Feed.DataModel.ParticipantConfigurationExtended other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // All four fields must match, so two samples with the same key Id but different
            // configuration text or times are unequal.
            return ( StfTime.Equals(other.StfTime) &&
                 TimeCode.Equals(other.TimeCode) &&
                 Id.Equals(other.Id) &&
                 SerializedConfiguration.Equals(other.SerializedConfiguration) );
        }

        public override bool Equals(object obj) {
            return Equals(obj as DradeZa.Feed.DataModel.ParticipantConfigurationExtended);
        }

        /// <summary>
        /// Returns a String that represents the current Data type.
        /// </summary>
        public override string ToString() {
            // Formatting is delegated to the ParticipantConfigurationExtendedSupport singleton.
            return DradeZa.Feed.DataModel.ParticipantConfigurationExtendedSupport.Instance.ToString(this);
        }

    }

    /// <summary>
    /// A transport type filter for type ParticipantConfigurationExtended with the keys copied
    /// </summary>
    public class ParticipantConfigurationExtendedKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<DradeZa.Feed.DataModel.ParticipantConfigurationExtended> {
        
        /// <summary>
        /// The identifier of this sample.
        /// </summary>
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(128)]
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public ParticipantConfigurationExtendedKeyFilter() {
        }

        /// <summary>
        /// Construction from non-filter dto
        /// </summary>
        public ParticipantConfigurationExtendedKeyFilter(DradeZa.Feed.DataModel.ParticipantConfigurationExtended transport) {
            // Only the key is copied. The argument is dereferenced directly, so it must not be
            // null.
            Id = transport.Id;
        }

        /// <summary>
        /// This function will make a ParticipantConfigurationExtended with empty non-key fields
        /// </summary>
        public DradeZa.Feed.DataModel.ParticipantConfigurationExtended ToTransport() {
            // The object initializer runs the no-argument constructor first. The result therefore
            // has fresh default StfTime and TimeCode and an empty SerializedConfiguration, and
            // only Id is carried over: a filter with Id "a1" yields a sample whose only
            // non-default field is Id "a1".
            return new DradeZa.Feed.DataModel.ParticipantConfigurationExtended {
                Id = Id
            };
        }

        /// <summary>
        /// These conversions let a filter stand in for a full sample and the reverse. Going sample
        /// to filter to sample keeps Id and resets every other field to its default.
        /// </summary>
        public static implicit operator DradeZa.Feed.DataModel.ParticipantConfigurationExtended(DradeZa.Feed.DataModel.ParticipantConfigurationExtendedKeyFilter filter) {
            return filter.ToTransport();
        }

        public static implicit operator DradeZa.Feed.DataModel.ParticipantConfigurationExtendedKeyFilter(DradeZa.Feed.DataModel.ParticipantConfigurationExtended transport) {
            return new ParticipantConfigurationExtendedKeyFilter(transport);
        }

    }

    /// <summary>
    /// Type support for the enum: it hands the base class an EndpointModePlugin and a Lazy that
    /// builds the public dynamic type (isPublic defaults to true) only when it is first needed.
    /// </summary>
    public class EndpointModeSupport : Renlarex.Dds.Topics.TypeSupport<DradeZa.Feed.DataModel.EndpointMode> {
        public EndpointModeSupport() : base(
                new DradeZa.Feed.DataModel.Implementation.EndpointModePlugin(),
                new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(()
                        => DradeZa.Feed.DataModel.Implementation.EndpointModePlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// The singleton is created through the service environment's TypeSupportFactory during
        /// static initialization. MonitoringEndpointModePlugin.CreateDynamicType reads it to
        /// describe the OperationMode member.
        /// </summary>
        public static EndpointModeSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<EndpointModeSupport, DradeZa.Feed.DataModel.EndpointMode>();

    }

    public class MonitoringEndpointModeSupport : Renlarex.Dds.Topics.TypeSupport<DradeZa.Feed.DataModel.MonitoringEndpointMode> {
        /// <summary>
        /// The plugin gets the non-public description, while the Lazy builds the public one on
        /// demand from the same CreateDynamicType.
        /// </summary>
        public MonitoringEndpointModeSupport() : base(
            new DradeZa.Feed.DataModel.Implementation.MonitoringEndpointModePlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(()
                    => DradeZa.Feed.DataModel.Implementation.MonitoringEndpointModePlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Both MonitoringEndpointMode.ToString and any code that needs this type's support share
        /// this single instance.
        /// </summary>
        public static MonitoringEndpointModeSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<MonitoringEndpointModeSupport, DradeZa.Feed.DataModel.MonitoringEndpointMode>();

    }

    public class ParticipantConfigurationExtendedSupport : Renlarex.Dds.Topics.TypeSupport<DradeZa.Feed.DataModel.ParticipantConfigurationExtended> {
        /// <summary>
        /// Same pairing as the other supports: the plugin carries the non-public description, and
        /// the Lazy builds the public one.
        /// </summary>
        public ParticipantConfigurationExtendedSupport() : base(
            new DradeZa.Feed.DataModel.Implementation.ParticipantConfigurationExtendedPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(()
                    => DradeZa.Feed.DataModel.Implementation.ParticipantConfigurationExtendedPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// ParticipantConfigurationExtended.ToString goes through this instance, so its static
        /// initialization runs on first use.
        /// </summary>
        public static ParticipantConfigurationExtendedSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantConfigurationExtendedSupport, DradeZa.Feed.DataModel.ParticipantConfigurationExtended>();

    }

}

namespace DradeZa.Feed.DataModel.Implementation {

    internal class EndpointModePlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin {

        /// <summary>
        /// The plugin is built with the non-public variant (isPublic false). EndpointModeSupport's
        /// Lazy asks for the public one, and both come from the same description below.
        /// </summary>
        public EndpointModePlugin() : base(CreateDynamicType(false)) { }

        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            // isPublic selects which of the service environment's type factories builds the
            // description.
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Member names and ordinals must mirror the EndpointMode enum exactly, because the
            // unmanaged structs copy the enum field as is. For example, PRODUTION is 1 both here
            // and in the enum, so the spelling and the numbers change together.
            return factory.BuildEnum()
                    .WithName("DradeZa::Feed::DataModel::EndpointMode")
                    .AddMember(new Renlarex.Types.Dynamic.EnumMember("UNDEFINED", 0))
                    .AddMember(new Renlarex.Types.Dynamic.EnumMember("PRODUTION", 1))
                    .AddMember(new Renlarex.Types.Dynamic.EnumMember("TEST", 2))
                    .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).Create();
        }
    }

    /// <summary>
    /// Native-layout mirror of MonitoringEndpointMode. Its fields follow the member order declared
    /// in MonitoringEndpointModePlugin.CreateDynamicType, and each method walks them in that order.
    /// </summary>
    public struct MonitoringEndpointModeUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DradeZa.Feed.DataModel.MonitoringEndpointMode> {
        private DradeZa.Feed.DataModel.Implementation.StfTimeUnmanaged StfTime;
        private DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodeUnmanaged TimeCode;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParticipantId;
        private DradeZa.Feed.DataModel.EndpointMode OperationMode;

        /// <summary>
        /// optionalsOnly is passed down to the nested structs, but ParticipantId is non-optional
        /// and is released only on a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly) return;
            ParticipantId.Destroy();
        }

        /// <summary>
        /// keysOnly is ignored because this type has no key member, so the nested times are always
        /// read in full. They are read into the sample's current StfTime and TimeCode rather than
        /// assigned as new objects on the sample.
        /// </summary>
        public void FromNative(DradeZa.Feed.DataModel.MonitoringEndpointMode sample, bool keysOnly = false) {
            StfTime.FromNative(sample.StfTime, false);
            TimeCode.FromNative(sample.TimeCode, false);
            sample.ParticipantId = ParticipantId.FromNative();
            sample.OperationMode = OperationMode;
        }

        /// <summary>
        /// The ParticipantId capacity of 64 matches BoundAttribute(64) on the property and
        /// CreateString(64) in the dynamic type, so all three change together.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            ParticipantId.Initialize(64, allocateMemory);
            // OperationMode resets to UNDEFINED, matching the managed default constructor.
            OperationMode = DradeZa.Feed.DataModel.EndpointMode.UNDEFINED;
        }

        /// <summary>
        /// The nested times are written before the null check. When ParticipantId is null, the
        /// exception leaves this struct holding the new times alongside the previous ParticipantId
        /// and OperationMode.
        /// </summary>
        public void ToNative(DradeZa.Feed.DataModel.MonitoringEndpointMode sample, bool keysOnly = false) {
            StfTime.ToNative(sample.StfTime, false);
            TimeCode.ToNative(sample.TimeCode, false);
            if (sample.ParticipantId == null) {
                throw new System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }
            // Uses the same 64 bound as Initialize and the dynamic type.
            ParticipantId.ToNative(sample.ParticipantId, 64);
            OperationMode = sample.OperationMode;
        }

    }

    internal class MonitoringEndpointModePlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<DradeZa.Feed.DataModel.MonitoringEndpointMode, MonitoringEndpointModeUnmanaged> {

        /// <summary>
        /// The second base argument is false here and true in
        /// ParticipantConfigurationExtendedPlugin, the one type in this file with a key member.
        /// </summary>
        internal MonitoringEndpointModePlugin() : base("global::DradeZa.Feed.DataModel.MonitoringEndpointMode", false, CreateDynamicType(false)) { }

        /// <summary>
        /// isPublic is forwarded to the type factory and to every nested support, so the whole
        /// description comes from one factory variant.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var types = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member ids 0 to 3 follow the field order of MonitoringEndpointModeUnmanaged. All
            // three flags are false here, whereas ParticipantConfigurationExtended sets the middle
            // one for its key Id. The nested member types come from the StfTime, QuamemexTimeCode
            // and EndpointMode support singletons.
            var members = new Renlarex.Types.Dynamic.StructMember[]{
                new Renlarex.Types.Dynamic.StructMember("StfTime", DradeZa.Feed.DataModel.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("TimeCode", DradeZa.Feed.DataModel.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("ParticipantId", (Renlarex.Types.Dynamic.DynamicType)types.CreateString(64), 2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("OperationMode", DradeZa.Feed.DataModel.EndpointModeSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false)};
            // CreateTypeWithAccessInfo ties the extensible struct description to
            // MonitoringEndpointModeUnmanaged. The name uses :: separators that spell out the
            // managed namespace and class.
            var type = support.CreateTypeWithAccessInfo<MonitoringEndpointModeUnmanaged>(types.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                    .WithName("DradeZa::Feed::DataModel::MonitoringEndpointMode")
                    .AddMembers(members));
            return type;
        }
    }

    /// <summary>
    /// Native-layout mirror of ParticipantConfigurationExtended, with its key Id and its two
    /// strings held as NativeString.
    /// </summary>
    public struct ParticipantConfigurationExtendedUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DradeZa.Feed.DataModel.ParticipantConfigurationExtended> {
        private DradeZa.Feed.DataModel.Implementation.StfTimeUnmanaged StfTime;
        private DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodeUnmanaged TimeCode;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Id;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString SerializedConfiguration;

        /// <summary>
        /// Both strings are non-optional, so they are released only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly) return;
            Id.Destroy();
            SerializedConfiguration.Destroy();
        }

        /// <summary>
        /// Id is read first, so a keysOnly read fills just the key and returns, leaving the
        /// sample's StfTime, TimeCode and SerializedConfiguration unchanged. Past the return,
        /// keysOnly is always false, so the nested times are read in full.
        /// </summary>
        public void FromNative(DradeZa.Feed.DataModel.ParticipantConfigurationExtended sample, bool keysOnly = false) {
            sample.Id = Id.FromNative();
            if (keysOnly) return;
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.SerializedConfiguration = SerializedConfiguration.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // Id is sized to its 128 bound. SerializedConfiguration starts at 0 here, and ToNative
            // accepts up to int.MaxValue, the same 2147483647 used in the dynamic type for
            // BoundAttribute(-1).
            Id.Initialize(128, allocateMemory);
            SerializedConfiguration.Initialize(0, allocateMemory);
        }

        /// <summary>
        /// The key is checked and written first, so a keysOnly write fills only Id. A null Id
        /// throws before anything is written, while a null SerializedConfiguration throws after Id
        /// and both times are already written.
        /// </summary>
        public void ToNative(DradeZa.Feed.DataModel.ParticipantConfigurationExtended sample, bool keysOnly = false) {
            if (sample.Id == null) {
                throw new System.ArgumentNullException("Id", "Non-optional string Id cannot be null.");
            }
            Id.ToNative(sample.Id, 128);
            if (keysOnly) return;
            // keysOnly is always false at this point, so the nested times are written in full.
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            if (sample.SerializedConfiguration == null) {
                throw new System.ArgumentNullException("SerializedConfiguration", "Non-optional string SerializedConfiguration cannot be null.");
            }
            SerializedConfiguration.ToNative(sample.SerializedConfiguration, int.MaxValue);
        }

    }

    internal class ParticipantConfigurationExtendedPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<DradeZa.Feed.DataModel.ParticipantConfigurationExtended, ParticipantConfigurationExtendedUnmanaged> {

        /// <summary>
        /// The second argument is true here, where Id is the key member, and false for
        /// MonitoringEndpointModePlugin.
        /// </summary>
        internal ParticipantConfigurationExtendedPlugin() : base("global::DradeZa.Feed.DataModel.ParticipantConfigurationExtended", true, CreateDynamicType(false)) { }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var types = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Id is the only member with the middle flag set, matching its KeyAttribute.
            // SerializedConfiguration's length of 2147483647 equals int.MaxValue, the limit used
            // in ToNative.
            var members = new Renlarex.Types.Dynamic.StructMember[]{
                new Renlarex.Types.Dynamic.StructMember("StfTime", DradeZa.Feed.DataModel.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("TimeCode", DradeZa.Feed.DataModel.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("Id", (Renlarex.Types.Dynamic.DynamicType)types.CreateString(128), 2, false, true, false),
                new Renlarex.Types.Dynamic.StructMember("SerializedConfiguration", (Renlarex.Types.Dynamic.DynamicType)types.CreateString(2147483647), 3, false, false, false)};
            // Links the description to ParticipantConfigurationExtendedUnmanaged, whose fields
            // follow these member ids 0 to 3.
            var type = support.CreateTypeWithAccessInfo<ParticipantConfigurationExtendedUnmanaged>(types.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                    .WithName("DradeZa::Feed::DataModel::ParticipantConfigurationExtended")
                    .AddMembers(members));
            return type;
        }
    }

}

namespace DradeZa.Feed.DataModel {

    /// <summary>
    /// These numeric values are shared with EndpointModePlugin.CreateDynamicType, and OperationMode
    /// is copied to native memory as the value itself. UNDEFINED at 0 is also
    /// default(EndpointMode).
    /// </summary>
    public enum EndpointMode {
        UNDEFINED = 0,
        PRODUTION = 1,
        TEST = 2
    }

}
