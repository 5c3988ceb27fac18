/*
 * Converts a managed Action sample to and from its native form and describes the matching dynamic
 * type for the Renlarex DDS type plugin. ActionUnmanaged holds one native field per sample member.
 * It hands each conversion, allocation and release to the nested unmanaged types and to
 * NativeString and NativeSeq. ActionPlugin registers the type with a true flag. TournamentNodeId
 * is the only field the keysOnly paths touch. Initialize sets the string bound of 80 and the
 * sequence bounds that ToNative then writes within.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Support = DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    public struct ActionUnmanaged : INativeTopicType<DradeZa.Feed.ServiceContract.Action>
    {
        /// <summary>
        /// Fields are declared in the order Source, StfTime, TimeCode, TournamentNodeId, Actions.
        /// This is the same order as member IDs 0 to 4 in ActionPlugin.CreateDynamicType.
        /// </summary>
        BaseSourceUnmanaged Source;
        StfTimeUnmanaged StfTime;
        QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Bounded native string. Initialize and ToNative both use a bound of 80, and the dynamic
        /// type declares the same 80-character limit.
        /// </summary>
        NativeString TournamentNodeId;
        /// <summary>
        /// Native sequence of BaseAction elements converted through BaseActionUnmanaged. Its
        /// maximum is int.MaxValue, matching the 2147483647 bound in the dynamic type.
        /// </summary>
        NativeSeq Actions;

        /// <summary>
        /// Releases native memory. With optionalsOnly true, only the nested members and the
        /// sequence release their optional parts, and the TournamentNodeId string stays allocated.
        /// </summary>
        public void Destroy(System.Boolean optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Actions.Destroy<DradeZa.Feed.ServiceContract.BaseAction, BaseActionUnmanaged>(optionalsOnly);
            // TournamentNodeId is non-optional, so it is freed only in a full destroy, after the
            // nested members have released theirs.
            if (optionalsOnly)
            {
                return;
            }
            TournamentNodeId.Destroy();
        }

        /// <summary>
        /// Copies native data into an existing managed sample. The key string is read first, so a
        /// keysOnly call fills just TournamentNodeId and leaves every other member of the sample as
        /// it was.
        /// </summary>
        public void FromNative(DradeZa.Feed.ServiceContract.Action sample, System.Boolean keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            // The sequence is converted with keysOnly false, since this line is reached only after
            // the keysOnly return. Each element goes through BaseActionUnmanaged.
            Actions.FromNative<DradeZa.Feed.ServiceContract.BaseAction, BaseActionUnmanaged>(sample.Actions, false);
        }

        /// <summary>
        /// Prepares native storage. Both flags go to the nested members. The string always gets a
        /// bound of 80, and the sequence starts with 0 elements and a maximum of int.MaxValue.
        /// </summary>
        public void Initialize(System.Boolean allocatePointers = true, System.Boolean allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            Actions.Initialize<DradeZa.Feed.ServiceContract.BaseAction, BaseActionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void ToNative(DradeZa.Feed.ServiceContract.Action sample, System.Boolean keysOnly = false)
        {
            // Checked before anything is written, so a null TournamentNodeId throws
            // ArgumentNullException with no native field changed.
            if (sample.TournamentNodeId == null)
            {
                throw new System.ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            // Writes the key within the 80 bound. keysOnly callers stop right after this, leaving
            // Source, StfTime, TimeCode and Actions unwritten.
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Actions.ToNative<DradeZa.Feed.ServiceContract.BaseAction, BaseActionUnmanaged>(sample.Actions, false);
        }
    }
    #pragma warning restore 1591

    #pragma warning disable 1591
    /// <summary>
    /// Registers Action under its global C# name with the second base argument true. The Service
    /// and StateInfo plugins pass false, and their types have no such key field.
    /// </summary>
    internal class ActionPlugin
    : InterpretedTypePlugin<
        DradeZa.Feed.ServiceContract.Action,
        ActionUnmanaged>
    {
        /// <summary>
        /// Builds the dynamic type with isPublic false, so the type factory and every nested member
        /// type come from the non-public variant.
        /// </summary>
        internal ActionPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.Action",
            true,
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Assembles an Extensible struct type from five members. Each nested type is taken from
        /// its support singleton with the same isPublic flag, so one call builds the whole graph
        /// from one factory variant.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var tfactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var sfactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member IDs run from 0 to 4 in declaration order. TournamentNodeId is the only member
            // whose fifth argument is true, matching the field the keysOnly conversions keep.
            var dynamicTypeMembers = new StructMember[]
            {
                new StructMember(
                    "Source",
                    BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false
                ),
                new StructMember(
                    "StfTime",
                    StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1,
                    false,
                    false,
                    false
                ),
                new StructMember(
                    "TimeCode",
                    QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    2,
                    false,
                    false,
                    false
                ),
                new StructMember(
                    "TournamentNodeId",
                    (DynamicType) tfactory.CreateString(80),
                    3,
                    false,
                    true,
                    false
                ),
                new StructMember(
                    "Actions",
                    (DynamicType) sfactory.CreateSequenceWithAccessInfo(
                                        tfactory,
                                        BaseActionSupport.Instance.GetDynamicTypeInternal(isPublic),
                                        2147483647),
                    4,
                    false,
                    false,
                    false
                )
            };
            // Wraps the built struct with access info for ActionUnmanaged, naming it in the scoped
            // DradeZa::Feed::ServiceContract::Action form.
            var type = sfactory.CreateTypeWithAccessInfo<ActionUnmanaged>(
                tfactory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Action")
                .AddMembers(dynamicTypeMembers));
            return type;
        }
    }
    #pragma warning restore 1591
}
