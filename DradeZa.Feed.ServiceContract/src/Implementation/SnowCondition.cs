/*
 * Marshals SnowCondition samples between the managed class and an unmanaged struct and supplies
 * the plugin that describes that struct to the DDS layer. SnowIceConditionId, bounded at 20, is
 * the only member converted before the keysOnly early return and the only one flagged by
 * CreateDynamicType's fifth argument. Description, bounded at 80, is converted only on a full
 * pass. The nested Source, StfTime and TimeCode members are handled by their own unmanaged
 * structs, while Initialize sets the bounds and Destroy releases them.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
#pragma warning disable 0649, 0169
    public struct SnowConditionUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.SnowCondition>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString SnowIceConditionId;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString Description;

        /// <summary>
        /// The nested structs honour optionalsOnly themselves. Both strings, including the non-key
        /// Description, are freed only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            SnowIceConditionId.Destroy();
            Description.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.ServiceContract.SnowCondition sample, bool keysOnly = false)
        {
            // For a keys-only read, the sample gets only SnowIceConditionId, and Description and
            // the nested members keep whatever values the sample already had.
            sample.SnowIceConditionId = SnowIceConditionId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Description = Description.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // The bounds 20 and 80 must stay equal to the CreateString calls in CreateDynamicType
            // and to the bounds passed in ToNative.
            SnowIceConditionId.Initialize(20, allocateMemory);
            Description.Initialize(80, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.ServiceContract.SnowCondition sample, bool keysOnly = false)
        {
            // The key check runs even when keysOnly is true, and a null identifier throws before
            // anything is written.
            if (sample.SnowIceConditionId == null)
            {
                throw new global::System.ArgumentNullException("SnowIceConditionId", "Non-optional string SnowIceConditionId cannot be null.");
            }
            SnowIceConditionId.ToNative(sample.SnowIceConditionId, 20);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Description is required only on a full write, so a keys-only write with a null
            // Description succeeds. On a full write, a null here throws after the key and nested
            // members are already copied.
            if (sample.Description == null)
            {
                throw new global::System.ArgumentNullException("Description", "Non-optional string Description cannot be null.");
            }
            Description.ToNative(sample.Description, 80);
        }
    }

    internal class SnowConditionPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.SnowCondition, SnowConditionUnmanaged>
    {
        /// <summary>
        /// Passes the managed type name and the non-public description built by
        /// CreateDynamicType(false) to the base plugin.
        /// </summary>
        internal SnowConditionPlugin()
            : base("global::DradeZa.Feed.ServiceContract.SnowCondition", true, CreateDynamicType(false))
        {
        }

#region Create Dynamic Type

        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory factory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory TypeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Members are indexed 0 to 4 in field order, and the three nested descriptions come
            // from support singletons using the same isPublic flag as the factory. Description's
            // fifth argument is false, unlike SnowIceConditionId's true, which matches its
            // handling only after the keysOnly return.
            global::Renlarex.Types.Dynamic.StructMember[] Members = {
            new global::Renlarex.Types.Dynamic.StructMember("Source", (BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic)), 0, false, false, false)  , // 0
            new global::Renlarex.Types.Dynamic.StructMember("StfTime", (StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic)), 1, false, false, false)  , // 1
            new global::Renlarex.Types.Dynamic.StructMember("TimeCode", (QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic)), 2, false, false, false)  , // 2
            new global::Renlarex.Types.Dynamic.StructMember("SnowIceConditionId", (factory).CreateString(20), 3, false, true, false)  , // 3
            new global::Renlarex.Types.Dynamic.StructMember("Description", (factory).CreateString(80), 4, false, false, false)  // 4
            };

            global::Renlarex.Types.Dynamic.DynamicType dynamic_type = TypeSupportFactory.CreateTypeWithAccessInfo<SnowConditionUnmanaged>(
                (factory).BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::SnowCondition")
                .AddMembers(Members));
            return dynamic_type;
        }

#endregion // Create Dynamic Type

    }
#pragma warning restore 0649, 0169
}
