/*
 * Marshals Rel_TournamentNode_VenueLocation samples, which pair a tournament node identifier with
 * a venue location identifier, between the managed class and an unmanaged struct. It also supplies
 * the plugin that describes that struct to the DDS layer. The two identifiers have different
 * bounds, 80 for TournamentNodeId and 40 for VenueLocationId, and each bound appears in
 * Initialize, ToNative and CreateDynamicType. Conversion in either direction handles the
 * identifiers first and returns early for a keys-only pass; the nested Source, StfTime and
 * TimeCode members are delegated to their own unmanaged structs.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
#pragma warning disable 0649, 0169
    public struct Rel_TournamentNode_VenueLocationUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString TournamentNodeId;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString VenueLocationId;

        /// <summary>
        /// Frees the nested structs with the caller's flag in every case, but releases the
        /// identifier strings only when optionalsOnly is false.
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
            TournamentNodeId.Destroy();
            VenueLocationId.Destroy();
        }

        /// <summary>
        /// With keysOnly true, the sample receives just the two identifiers, and its nested members
        /// are left as they were.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.VenueLocationId = VenueLocationId.FromNative();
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
            TournamentNodeId.Initialize(80, allocateMemory);
            // VenueLocationId is sized at 40, half of TournamentNodeId's 80, so copying a bound
            // from one field to the other would mis-size it.
            VenueLocationId.Initialize(40, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation sample, bool keysOnly = false)
        {
            // The identifiers are validated and written in order, so a null VenueLocationId throws
            // after TournamentNodeId has already been copied. keysOnly does not skip these checks.
            if (sample.TournamentNodeId == null)
            {
                throw new global::System.ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.VenueLocationId == null)
            {
                throw new global::System.ArgumentNullException("VenueLocationId", "Non-optional string VenueLocationId cannot be null.");
            }
            // Passes 40 to match the bound set in Initialize and in the VenueLocationId member of
            // CreateDynamicType.
            VenueLocationId.ToNative(sample.VenueLocationId, 40);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    internal class Rel_TournamentNode_VenueLocationPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation, Rel_TournamentNode_VenueLocationUnmanaged>
    {
        internal Rel_TournamentNode_VenueLocationPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation", true, CreateDynamicType(false))
        {
        }

#region Create Dynamic Type

        /// <summary>
        /// The constructor calls this with false. isPublic also flows into each nested support's
        /// GetDynamicTypeInternal, so the whole description comes from one factory kind.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory factory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory TypeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Members are numbered 0 to 4 in field order. A true fifth argument marks the same two
            // identifiers that the conversion methods handle before their keysOnly return.
            global::Renlarex.Types.Dynamic.StructMember[] Members = {
            new global::Renlarex.Types.Dynamic.StructMember("Source", (BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic)), 0, false, false, false)  , // 0
            new global::Renlarex.Types.Dynamic.StructMember("StfTime", (StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic)), 1, false, false, false)  , // 1
            new global::Renlarex.Types.Dynamic.StructMember("TimeCode", (QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic)), 2, false, false, false)  , // 2
            new global::Renlarex.Types.Dynamic.StructMember("TournamentNodeId", (factory).CreateString(80), 3, false, true, false)  , // 3
            new global::Renlarex.Types.Dynamic.StructMember("VenueLocationId", (factory).CreateString(40), 4, false, true, false)  // 4
            };

            global::Renlarex.Types.Dynamic.DynamicType dynamic_type = TypeSupportFactory.CreateTypeWithAccessInfo<Rel_TournamentNode_VenueLocationUnmanaged>(
                (factory).BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_VenueLocation")
                .AddMembers(Members));
            return dynamic_type;
        }

#endregion // Create Dynamic Type

    }
#pragma warning restore 0649, 0169
}
