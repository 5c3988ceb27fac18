/*
 * Marshals Rel_TournamentNode_TournamentNode samples between the managed class and a flat
 * unmanaged struct, and describes the struct's layout to the DDS layer. The plugin's
 * CreateDynamicType lists seven members in the same order as the struct's fields, and it flags the
 * two 80-character node identifiers apart from the rest. Initialize sets bounds and defaults,
 * ToNative and FromNative copy values each way, and Destroy frees what Initialize allocated. Both
 * copy methods handle the two identifiers first and stop there when keysOnly is true, so a
 * keys-only pass touches nothing else.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
#pragma warning disable 0649, 0169
    public struct Rel_TournamentNode_TournamentNodeUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode>
    {
        /// <summary>
        /// The nested structs are converted by their own unmanaged types; this struct only forwards
        /// the flags to them.
        /// </summary>
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString TournamentNodeId;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParentTournamentNodeId;
        private global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNodeTypeKind Type;
        private int Order;

        /// <summary>
        /// The nested structs are always destroyed with the caller's flag. The two identifier
        /// strings are freed only on a full destroy, because the early return skips them.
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
            ParentTournamentNodeId.Destroy();
        }

        /// <summary>
        /// Copies into an existing sample: the nested members are filled in place through
        /// sample.Source, sample.StfTime and sample.TimeCode rather than replaced.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.ParentTournamentNodeId = ParentTournamentNodeId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Type = Type;
            sample.Order = Order;
        }

        /// <summary>
        /// The bound 80 used here must equal the one given to CreateString(80) in CreateDynamicType
        /// and the one passed to ToNative below. Changing one without the others leaves the native
        /// buffer and the type description out of step.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            ParentTournamentNodeId.Initialize(80, allocateMemory);
            // A fresh struct carries UNDEFINED and an Order of 0 until ToNative overwrites them.
            Type = global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNodeTypeKind.UNDEFINED;
            Order = 0;
        }

        public void ToNative(global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode sample, bool keysOnly = false)
        {
            // A null identifier throws even on a keys-only write. If ParentTournamentNodeId is
            // null, TournamentNodeId has already been written into the native struct when the
            // exception leaves.
            if (sample.TournamentNodeId == null)
            {
                throw new global::System.ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.ParentTournamentNodeId == null)
            {
                throw new global::System.ArgumentNullException("ParentTournamentNodeId", "Non-optional string ParentTournamentNodeId cannot be null.");
            }
            ParentTournamentNodeId.ToNative(sample.ParentTournamentNodeId, 80);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Type = sample.Type;
            Order = sample.Order;
        }
    }

    internal class Rel_TournamentNode_TournamentNodePlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode, Rel_TournamentNode_TournamentNodeUnmanaged>
    {
        internal Rel_TournamentNode_TournamentNodePlugin()
            : base("global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode", true, CreateDynamicType(false))
        {
        }

#region Create Dynamic Type

        /// <summary>
        /// isPublic selects the type factory and is also passed to each nested support, so one call
        /// yields descriptions from a single factory kind.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory factory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory TypeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Positions 0 to 6 in the third argument follow the field order of the unmanaged
            // struct. Only the two identifiers pass true as the fifth argument, and they are the
            // same two that ToNative and FromNative handle before their keysOnly return. Type
            // reuses the enum's own description, and Order is a primitive int.
            global::Renlarex.Types.Dynamic.StructMember[] Members = {
            new global::Renlarex.Types.Dynamic.StructMember("Source", (BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic)), 0, false, false, false)  , // 0
            new global::Renlarex.Types.Dynamic.StructMember("StfTime", (StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic)), 1, false, false, false)  , // 1
            new global::Renlarex.Types.Dynamic.StructMember("TimeCode", (QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic)), 2, false, false, false)  , // 2
            new global::Renlarex.Types.Dynamic.StructMember("TournamentNodeId", (factory).CreateString(80), 3, false, true, false)  , // 3
            new global::Renlarex.Types.Dynamic.StructMember("ParentTournamentNodeId", (factory).CreateString(80), 4, false, true, false)  , // 4
            new global::Renlarex.Types.Dynamic.StructMember("Type", (Rel_TournamentNode_TournamentNodeTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic)), 5, false, false, false)  , // 5
            new global::Renlarex.Types.Dynamic.StructMember("Order", (factory).GetPrimitiveType<int>(), 6, false, false, false)  // 6
            };

            global::Renlarex.Types.Dynamic.DynamicType dynamic_type = TypeSupportFactory.CreateTypeWithAccessInfo<Rel_TournamentNode_TournamentNodeUnmanaged>(
                (factory).BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_TournamentNode")
                .AddMembers(Members));
            return dynamic_type;
        }

#endregion // Create Dynamic Type

    }
#pragma warning restore 0649, 0169
}
