/*
 * Marshals Rel_VenueLocation_VenueLocation samples, which hold a venue location identifier and its
 * parent's, between the managed class and an unmanaged struct. It also describes that struct to
 * the DDS layer. Both identifiers are bounded at 40 in Initialize, ToNative and the dynamic type,
 * and they are the only members flagged by CreateDynamicType's fifth argument. ToNative and
 * FromNative handle the identifiers before a keysOnly early return and delegate Source, StfTime
 * and TimeCode to their own unmanaged structs.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
#pragma warning disable 0649, 0169
    public struct Rel_VenueLocation_VenueLocationUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.Rel_VenueLocation_VenueLocation>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString VenueLocationId;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParentVenueLocationId;

        /// <summary>
        /// optionalsOnly is forwarded to the nested structs. The identifier strings are released
        /// only on a full destroy, because the early return skips them.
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
            VenueLocationId.Destroy();
            ParentVenueLocationId.Destroy();
        }

        /// <summary>
        /// Reads both identifiers even when keysOnly is true. A full read then fills the nested
        /// members of the existing sample in place.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.Rel_VenueLocation_VenueLocation sample, bool keysOnly = false)
        {
            sample.VenueLocationId = VenueLocationId.FromNative();
            sample.ParentVenueLocationId = ParentVenueLocationId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // Both strings use 40, the same bound as CreateString(40) and the ToNative calls; keep
            // all three in step when changing it.
            VenueLocationId.Initialize(40, allocateMemory);
            ParentVenueLocationId.Initialize(40, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.ServiceContract.Rel_VenueLocation_VenueLocation sample, bool keysOnly = false)
        {
            // A null identifier throws ArgumentNullException even on a keys-only write. A null
            // ParentVenueLocationId is only found after VenueLocationId is already copied into the
            // native struct.
            if (sample.VenueLocationId == null)
            {
                throw new global::System.ArgumentNullException("VenueLocationId", "Non-optional string VenueLocationId cannot be null.");
            }
            VenueLocationId.ToNative(sample.VenueLocationId, 40);
            if (sample.ParentVenueLocationId == null)
            {
                throw new global::System.ArgumentNullException("ParentVenueLocationId", "Non-optional string ParentVenueLocationId cannot be null.");
            }
            ParentVenueLocationId.ToNative(sample.ParentVenueLocationId, 40);
            if (keysOnly)
            {
                return;
            }
            // The nested members are converted only on a full write, each by its own unmanaged
            // struct, and keysOnly is false on this path.
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    internal class Rel_VenueLocation_VenueLocationPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Rel_VenueLocation_VenueLocation, Rel_VenueLocation_VenueLocationUnmanaged>
    {
        /// <summary>
        /// Builds the description with the non-public factory by passing false.
        /// </summary>
        internal Rel_VenueLocation_VenueLocationPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Rel_VenueLocation_VenueLocation", true, CreateDynamicType(false))
        {
        }

#region Create Dynamic Type

        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory factory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory TypeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Members are numbered 0 to 4 in the third argument, in the same order as the struct's
            // fields. The nested members reuse the descriptions from their support singletons with
            // the same isPublic flag.
            global::Renlarex.Types.Dynamic.StructMember[] Members = {
            new global::Renlarex.Types.Dynamic.StructMember("Source", (BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic)), 0, false, false, false)  , // 0
            new global::Renlarex.Types.Dynamic.StructMember("StfTime", (StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic)), 1, false, false, false)  , // 1
            new global::Renlarex.Types.Dynamic.StructMember("TimeCode", (QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic)), 2, false, false, false)  , // 2
            new global::Renlarex.Types.Dynamic.StructMember("VenueLocationId", (factory).CreateString(40), 3, false, true, false)  , // 3
            new global::Renlarex.Types.Dynamic.StructMember("ParentVenueLocationId", (factory).CreateString(40), 4, false, true, false)  // 4
            };

            global::Renlarex.Types.Dynamic.DynamicType dynamic_type = TypeSupportFactory.CreateTypeWithAccessInfo<Rel_VenueLocation_VenueLocationUnmanaged>(
                (factory).BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Rel_VenueLocation_VenueLocation")
                .AddMembers(Members));
            return dynamic_type;
        }

#endregion // Create Dynamic Type

    }
#pragma warning restore 0649, 0169
}
