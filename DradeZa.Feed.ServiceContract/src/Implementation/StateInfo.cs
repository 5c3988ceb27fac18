/*
 * Converts a StateInfo sample, made of Source, StfTime and TimeCode, between managed and native
 * form and defines its dynamic type. StateInfoUnmanaged forwards each operation to the three
 * nested unmanaged types, always in the order Source, StfTime, TimeCode. StateInfoPlugin registers
 * the type without a key. Unlike Action, it has no string or sequence of its own and no null
 * check, so every failure comes from the nested conversions.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Support = DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    public struct StateInfoUnmanaged : INativeTopicType<DradeZa.Feed.ServiceContract.StateInfo>
    {
        /// <summary>
        /// Field order matches member IDs 0, 1 and 2 in CreateDynamicType.
        /// </summary>
        BaseSourceUnmanaged Source;
        StfTimeUnmanaged StfTime;
        QuamemexTimeCodeUnmanaged TimeCode;

        /// <summary>
        /// Every field is a nested struct, so optionalsOnly is simply forwarded and nothing
        /// required is freed at this level.
        /// </summary>
        public void Destroy(System.Boolean optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
        }

        /// <summary>
        /// keysOnly is ignored and false is passed down, so all three members are always filled,
        /// even for a keys-only read.
        /// </summary>
        public void FromNative(DradeZa.Feed.ServiceContract.StateInfo sample, System.Boolean keysOnly = false)
        {
            Source.FromNative(sample.Source, false);
            StfTime.FromNative(sample.StfTime, false);
            TimeCode.FromNative(sample.TimeCode, false);
        }

        /// <summary>
        /// allocatePointers and allocateMemory are forwarded unchanged to each nested member.
        /// </summary>
        public void Initialize(System.Boolean allocatePointers = true, System.Boolean allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Writes all three members whatever keysOnly says, because the type has no key to stop
        /// after.
        /// </summary>
        public void ToNative(DradeZa.Feed.ServiceContract.StateInfo sample, System.Boolean keysOnly = false)
        {
            Source.ToNative(sample.Source, false);
            StfTime.ToNative(sample.StfTime, false);
            TimeCode.ToNative(sample.TimeCode, false);
        }
    }
    #pragma warning restore 1591

    #pragma warning disable 1591
    internal class StateInfoPlugin
    : InterpretedTypePlugin<
        DradeZa.Feed.ServiceContract.StateInfo,
        StateInfoUnmanaged>
    {
        /// <summary>
        /// The false second argument registers StateInfo as unkeyed, consistent with no member
        /// being flagged in CreateDynamicType.
        /// </summary>
        internal StateInfoPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.StateInfo",
            false,
            CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var tfactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var sfactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // These are the same three nested types as the first three members of Action, with the
            // same IDs 0 to 2 and no member flagged.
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
                )
            };
            var type = sfactory.CreateTypeWithAccessInfo<StateInfoUnmanaged>(
                tfactory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::StateInfo")
                .AddMembers(dynamicTypeMembers));
            return type;
        }
    }
    #pragma warning restore 1591
}
