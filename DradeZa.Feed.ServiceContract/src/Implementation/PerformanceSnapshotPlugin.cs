/*
 * Converts a PerformanceSnapshot sample to and from a fixed-layout native struct for a DDS type
 * plugin, and builds a dynamic type with the same seven members. ToNative and FromNative handle
 * the two ID strings first and stop there when keysOnly is set. Otherwise they go on to the nested
 * Source, StfTime and TimeCode members, the optional Timestamp and the CompetitorPerformances
 * sequence. Initialize and ToNative use the same string bounds, 80 and 40, that CreateDynamicType
 * gives the two ID members. The plugin class registers the type as keyed under its C# name.
 */
using System;

namespace DradeZa.Feed.ServiceContract.Implementation {
    /// <summary>
    /// The fields are declared in the same order as members 0 to 6 in CreateDynamicType.
    /// </summary>
    public struct PerformanceSnapshotUnmanaged
        : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        PerformanceSnapshot> {

        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString TournamentNodeId;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString PerformanceSnapshotId;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeManagedOptional Timestamp;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq CompetitorPerformances;
        /// <summary>
        /// With optionalsOnly true, the nested members, Timestamp and the sequence still receive
        /// the flag, but the two ID strings are kept. With false, the strings are freed as well.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Timestamp.Destroy<BaseDateTime, BaseDateTimeUnmanaged>(optionalsOnly);
            CompetitorPerformances.Destroy<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged> (optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            TournamentNodeId.Destroy();
            PerformanceSnapshotId.Destroy();
        }
        /// <summary>
        /// The ID strings are read first so that a keys-only read fills just those two properties.
        /// The nested members are filled into the sample's existing objects.
        /// </summary>
        public void FromNative(PerformanceSnapshot sample, bool keysOnly = false) {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.PerformanceSnapshotId = PerformanceSnapshotId.FromNative();
            if (keysOnly) {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            // Unlike the nested members, Timestamp comes back through an out value that replaces
            // sample.Timestamp.
            Timestamp.FromNative<BaseDateTime, BaseDateTimeUnmanaged>(
                out BaseDateTime timestamp);
            sample.Timestamp = timestamp;
            CompetitorPerformances.FromNative<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>(
                sample.CompetitorPerformances, false);
        }
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // These bounds match the lengths passed in ToNative and the CreateString sizes in
            // CreateDynamicType.
            TournamentNodeId.Initialize(80, allocateMemory);
            PerformanceSnapshotId.Initialize(40, allocateMemory);
            // The sequence starts with length 0 and takes int.MaxValue as its bound, the same
            // bound given to the sequence member in the dynamic type.
            CompetitorPerformances.Initialize<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>
                (0, int.MaxValue, allocateMemory);
        }
        public void ToNative(PerformanceSnapshot sample, bool keysOnly = false) {
            // Both IDs are non-optional, so null throws ArgumentNullException naming the field.
            // TournamentNodeId is already written when a null PerformanceSnapshotId is detected.
            if (sample.TournamentNodeId == null) {
                throw new ArgumentNullException(
                    "TournamentNodeId",
                    "Non-optional string TournamentNodeId cannot be null.") ;
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.PerformanceSnapshotId == null) {
                throw new ArgumentNullException(
                    "PerformanceSnapshotId",
                    "Non-optional string PerformanceSnapshotId cannot be null.") ;
            }
            PerformanceSnapshotId.ToNative(sample.PerformanceSnapshotId, 40);
            if (keysOnly) {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Timestamp is passed through without a null check, because it is the optional member.
            Timestamp.ToNative<BaseDateTime, BaseDateTimeUnmanaged>(sample.Timestamp);
            CompetitorPerformances.ToNative<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>(
                sample.CompetitorPerformances, false);
        }
    }
    
    internal class PerformanceSnapshotPlugin
    : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
    PerformanceSnapshot,
    PerformanceSnapshotUnmanaged> {
        /// <summary>
        /// The type is keyed on TournamentNodeId and PerformanceSnapshotId.
        /// CreateDynamicType(false) builds the type from the non-public factory.
        /// </summary>
        internal PerformanceSnapshotPlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.PerformanceSnapshot",
            isKeyed: true,
            type: CreateDynamicType(false)){}
        
        public static Renlarex.Types.Dynamic.DynamicType
        CreateDynamicType(bool isPublic = true) {

            // The isPublic flag chooses this factory and is passed to every nested support, so the
            // whole type tree comes from the same side.
            Renlarex.Types.Dynamic.DynamicTypeFactory functorDynamicTypeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(
                    isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The index given to each member runs from 0 to 6. Only members 3 and 4, the ID
            // strings, set the second flag. Only Timestamp, the optional member, sets the third
            // flag.
            Renlarex.Types.Dynamic.StructMember[] members = {
                new Renlarex.Types.Dynamic.StructMember (
                    "Source",
                    BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "StfTime",
                    StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "TimeCode",
                    QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "TournamentNodeId",
                    functorDynamicTypeFactory.CreateString((uint)80),
                    3, false, true, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "PerformanceSnapshotId",
                    functorDynamicTypeFactory.CreateString((uint)40),
                    4, false, true, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "Timestamp",
                    BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    5, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "CompetitorPerformances",
                    typeSupportFactory.CreateSequenceWithAccessInfo(
                        functorDynamicTypeFactory,
                        BaseCompetitorPerformanceSupport.Instance.GetDynamicTypeInternal(isPublic),
                        int.MaxValue),
                    6, false, false, false)
            };

            // The struct is Appendable, and its name uses the :: scoped form. The plugin
            // constructor uses the global:: C# form of the name instead.
            Renlarex.Types.Dynamic.DynamicType result =
                typeSupportFactory.CreateTypeWithAccessInfo<
                PerformanceSnapshotUnmanaged>(
                    functorDynamicTypeFactory.
                    BuildStruct().
                    WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).
                    WithName("DradeZa::Feed::ServiceContract::PerformanceSnapshot").
                    AddMembers(members));
            return result;
        }
    }
    
}
