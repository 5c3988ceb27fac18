/*
 * Describes the Gender topic type to the Renlarex DDS runtime as an appendable struct named
 * DradeZa::Feed::ServiceContract::Gender. The struct is built from three nested members, each
 * taken from its own support singleton, plus two bounded strings. GenderPlugin hands the resulting
 * type, together with the managed Gender and its GenderUnmanaged counterpart, to the interpreted
 * plugin base.
 */
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{

    internal class GenderPlugin : InterpretedTypePlugin<Gender, GenderUnmanaged>
    {
        /// <summary>
        /// Builds the type with isPublic false, which selects the internal factory and the internal
        /// form of each nested member type, whereas the public CreateDynamicType defaults to true.
        /// </summary>
        internal GenderPlugin() : base("global::DradeZa.Feed.ServiceContract.Gender", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember structMember_Source = new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_StfTime = new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_TimeCode = new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            // GenderId is the only key member and is bounded to 1 character; Description, declared
            // next, allows up to 20.
            StructMember structMember_GenderId = new StructMember("GenderId", factory.CreateString(1), 3, /* isPointer = */ false, /* isKey = */ true, /* isOptional = */ false);
            StructMember structMember_Description = new StructMember("Description", factory.CreateString(20), 4, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            DynamicType dynamicType_Gender = support.CreateTypeWithAccessInfo<GenderUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::Gender").AddMembers(new[] { structMember_Source,structMember_StfTime,structMember_TimeCode,structMember_GenderId,structMember_Description, }));
            return dynamicType_Gender;
        }
    }
}
