/*
 * Converts a detailed-result record between its managed class and a native struct with sequential
 * layout, and describes the same record as a mutable dynamic struct type. ToNative and FromNative
 * copy the key member ParticipantId first and stop there when keysOnly is set. Otherwise they
 * continue through the participant type, the nested Start and Result structs and the Details
 * sequence of extension entries. Initialize sets up buffers and bounds before conversion, and
 * Destroy frees either the optional parts only or everything. The plugin class pairs the managed
 * class with this struct and with the dynamic type that CreateDynamicType builds.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// Sequential layout keeps the five fields in declaration order, the same order as member ids 0
    /// to 4 in CreateDynamicType, so a field added or moved here needs the matching change there.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct BaseDetailedResultUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.BaseDetailedResult>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParticipantId;
        private global::DradeZa.Feed.ServiceContract.BaseDetailedResultParticipantTypeKind ParticipantType;
        private BaseStartUnmanaged Start;
        private BaseResultUnmanaged Result;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Details;

        /// <summary>
        /// Start, Result and Details receive optionalsOnly and handle their own optional parts.
        /// ParticipantId is a required key string, so it is freed only on a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Start.Destroy(optionalsOnly);
            Result.Destroy(optionalsOnly);
            Details.Destroy<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            ParticipantId.Destroy();
        }

        /// <summary>
        /// The Start and Result objects the sample already holds are passed to the nested
        /// FromNative calls rather than replaced. Past the keysOnly return the flag is always
        /// false, so the nested calls copy every member.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.BaseDetailedResult sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();

            if (keysOnly)
            {
                return;
            }

            sample.ParticipantType = ParticipantType;
            Start.FromNative(sample.Start, keysOnly);
            Result.FromNative(sample.Result, keysOnly);
            Details.FromNative<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        /// <summary>
        /// ParticipantId gets the same 40-character bound used in ToNative and CreateDynamicType.
        /// Details is set up with 0 and int.MaxValue, the latter equal to the 2147483647 bound on
        /// the sequence type. allocatePointers reaches only the nested Start and Result.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            ParticipantId.Initialize(40, allocateMemory);
            ParticipantType = BaseDetailedResultParticipantTypeKind.UNDEFINED;
            Start.Initialize(allocatePointers, allocateMemory);
            Result.Initialize(allocatePointers, allocateMemory);
            Details.Initialize<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        /// <summary>
        /// The null check runs before anything is written, so a null ParticipantId throws
        /// ArgumentNullException and leaves the struct as it was. With keysOnly, only that key
        /// string is converted.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.ServiceContract.BaseDetailedResult sample, bool keysOnly = false)
        {
            if (sample.ParticipantId == null)
            {
                throw new global::System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }

            ParticipantId.ToNative(sample.ParticipantId, 40);

            if (keysOnly)
            {
                return;
            }

            ParticipantType = sample.ParticipantType;
            Start.ToNative(sample.Start, keysOnly);
            Result.ToNative(sample.Result, keysOnly);
            Details.ToNative<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
    }

    internal class BaseDetailedResultPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.BaseDetailedResult, BaseDetailedResultUnmanaged>
    {
        /// <summary>
        /// The dynamic type is built with isPublic false. The true flag appears in the plugins of
        /// the types here that have key members, while BaseFormattedName, which has none, passes
        /// false.
        /// </summary>
        internal BaseDetailedResultPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseDetailedResult", true, CreateDynamicType(false)) { }
        /// <summary>
        /// isPublic picks the type factory and is handed on to the nested support types. Of the
        /// three trailing flags on each member, the middle one is set only on ParticipantId, the
        /// member converted before the keysOnly return.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            Renlarex.Types.Dynamic.StructMember[] structMembers =
            {
            new Renlarex.Types.Dynamic.StructMember(
                "ParticipantId",
                factory.CreateString(40),
                0,
                false,
                true,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "ParticipantType",
                global::DradeZa.Feed.ServiceContract.BaseDetailedResultParticipantTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                1,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Start",
                global::DradeZa.Feed.ServiceContract.BaseStartSupport.Instance.GetDynamicTypeInternal(isPublic),
                2,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Result",
                global::DradeZa.Feed.ServiceContract.BaseResultSupport.Instance.GetDynamicTypeInternal(isPublic),
                3,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Details",
                typeSupportFactory.CreateSequenceWithAccessInfo(factory, global::DradeZa.Feed.ServiceContract.BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647),
                4,
                false,
                false,
                false)
            };
            // Mutable extensibility identifies members by their ids. The name uses the IDL-style
            // :: scoping, unlike the global:: form given to the plugin constructor.
            Renlarex.Types.Dynamic.DynamicType returnType =
                 typeSupportFactory.CreateTypeWithAccessInfo<BaseDetailedResultUnmanaged>(
                        factory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                            .WithName("DradeZa::Feed::ServiceContract::BaseDetailedResult")
                            .AddMembers(structMembers));
            return returnType;
        }
    }

    #pragma warning restore 1591

} // namespace DradeZa.Feed.ServiceContract.Implementation
