/*
 * Converts a Sport sample to and from a native struct and describes the matching bus type.
 * SportUnmanaged has one native field per member: Initialize allocates the fields, ToNative copies
 * a sample in, FromNative copies a sample out and Destroy frees them. A keys-only pass touches
 * only SportId. SportPlugin builds the dynamic type with the same six members and the same string
 * bounds, 10 and 40, so the struct and the type have to be changed together.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
#pragma warning disable 0649, 0169
    /// <summary>
    /// Native mirror of a sport; SportId, up to 10 characters, is the only key, while
    /// OrganizationId, up to 40, is required.
    /// </summary>
    public struct SportUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.Sport>
    {
        /// <summary>
        /// The fields follow member indices 0 to 5 of CreateDynamicType. The nested members are
        /// structs with their own Initialize, ToNative, FromNative and Destroy.
        /// </summary>
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString SportId;
        private BaseFormattedNameUnmanaged Name;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString OrganizationId;

        /// <summary>
        /// Name is a nested struct, so it is visited even when only optionals are destroyed.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Name.Destroy(optionalsOnly);
            // optionalsOnly is passed on so each nested struct frees only its own optional
            // members. The two strings here are required, so they are freed only on a full
            // destroy.
            if (optionalsOnly)
            {
                return;
            }
            SportId.Destroy();
            OrganizationId.Destroy();
        }

        /// <summary>
        /// A keys-only read fills SportId alone.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.Sport sample, bool keysOnly = false)
        {
            sample.SportId = SportId.FromNative();
            if (keysOnly)
            {
                return;
            }
            // The nested members receive keysOnly, which is always false here because a keys-only
            // read has already returned.
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            Name.FromNative(sample.Name, keysOnly);
            sample.OrganizationId = OrganizationId.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // The capacities 10 and 40 are the same bounds passed to ToNative and to CreateString
            // below, so all three places must stay in step.
            SportId.Initialize(10, allocateMemory);
            Name.Initialize(allocatePointers, allocateMemory);
            OrganizationId.Initialize(40, allocateMemory);
        }

        /// <summary>
        /// SportId is validated first; OrganizationId is validated only on a full write, after Name
        /// has been copied.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.ServiceContract.Sport sample, bool keysOnly = false)
        {
            if (sample.SportId == null)
            {
                throw new global::System.ArgumentNullException("SportId", "Non-optional string SportId cannot be null.");
            }
            // A keys-only write stops after this step, so the native Source, Name and other fields
            // keep whatever they held before.
            SportId.ToNative(sample.SportId, 10);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Name.ToNative(sample.Name, keysOnly);
            // If OrganizationId is null, the exception comes after Source, StfTime, TimeCode and
            // Name have already been written. The native struct then holds only part of the
            // sample.
            if (sample.OrganizationId == null)
            {
                throw new global::System.ArgumentNullException("OrganizationId", "Non-optional string OrganizationId cannot be null.");
            }
            OrganizationId.ToNative(sample.OrganizationId, 40);
        }
    }

    internal class SportPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Sport, SportUnmanaged>
    {
        /// <summary>
        /// Passing CreateDynamicType(false) makes the plugin use the internal type factory and the
        /// internal types of the nested members.
        /// </summary>
        internal SportPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Sport", true, CreateDynamicType(false))
        {
        }

#region Create Dynamic Type

        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic picks the factory here and is also passed to every nested Support, so one
            // type does not mix public and internal parts.
            global::Renlarex.Types.Dynamic.DynamicTypeFactory factory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory TypeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // SportId at index 3 is the only key, as FromNative and ToNative handle only SportId on
            // a keys-only pass.
            global::Renlarex.Types.Dynamic.StructMember[] Members = {
            new global::Renlarex.Types.Dynamic.StructMember("Source", (BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic)), 0, false, false, false)  , // 0
            new global::Renlarex.Types.Dynamic.StructMember("StfTime", (StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic)), 1, false, false, false)  , // 1
            new global::Renlarex.Types.Dynamic.StructMember("TimeCode", (QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic)), 2, false, false, false)  , // 2
            new global::Renlarex.Types.Dynamic.StructMember("SportId", (factory).CreateString(10), 3, false, true, false)  , // 3
            new global::Renlarex.Types.Dynamic.StructMember("Name", (BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic)), 4, false, false, false)  , // 4
            new global::Renlarex.Types.Dynamic.StructMember("OrganizationId", (factory).CreateString(40), 5, false, false, false)  // 5
            };

            // The member array is attached to the struct built from this same factory. With
            // extensible types, members can be appended later. The name uses IDL :: scopes rather
            // than C# dots.
            global::Renlarex.Types.Dynamic.DynamicType dynamic_type = TypeSupportFactory.CreateTypeWithAccessInfo<SportUnmanaged>(
                (factory).BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Sport")
                .AddMembers(Members));
            return dynamic_type;
        }

#endregion // Create Dynamic Type

    }
#pragma warning restore 0649, 0169
}
