/*
 * Maps a Service sample, whose only member is Source, to and from native form and builds its
 * dynamic type. ServiceUnmanaged hands every operation to BaseSourceUnmanaged, and ServicePlugin
 * registers the type as unkeyed.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Support = DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    public struct ServiceUnmanaged : INativeTopicType<DradeZa.Feed.ServiceContract.Service>
    {
        BaseSourceUnmanaged Source;

        /// <summary>
        /// optionalsOnly is passed straight through, because Source is the only field that holds
        /// native memory here.
        /// </summary>
        public void Destroy(System.Boolean optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
        }

        /// <summary>
        /// With no key field, keysOnly is ignored and Source is always converted in full by passing
        /// false.
        /// </summary>
        public void FromNative(DradeZa.Feed.ServiceContract.Service sample, System.Boolean keysOnly = false)
        {
            Source.FromNative(sample.Source, false);
        }

        public void Initialize(System.Boolean allocatePointers = true, System.Boolean allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Like FromNative, this ignores keysOnly, so a keys-only request still writes the whole
        /// Source.
        /// </summary>
        public void ToNative(DradeZa.Feed.ServiceContract.Service sample, System.Boolean keysOnly = false)
        {
            Source.ToNative(sample.Source, false);
        }
    }

    internal class ServicePlugin
    : InterpretedTypePlugin<
        DradeZa.Feed.ServiceContract.Service,
        ServiceUnmanaged>
    {
        /// <summary>
        /// The false second argument registers Service without a key. The dynamic type is built
        /// with isPublic false.
        /// </summary>
        internal ServicePlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.Service",
            false,
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds an Extensible struct with Source as member 0, taking the nested type from
        /// BaseSourceSupport with the same isPublic flag.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var tfactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var sfactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            var dynamicTypeMembers = new StructMember[]
            {
                new StructMember(
                    "Source",
                    BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false
                )
            };
            var type = sfactory.CreateTypeWithAccessInfo<ServiceUnmanaged>(
                tfactory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Service")
                .AddMembers(dynamicTypeMembers));
            return type;
        }
    }
    #pragma warning restore 1591
}
