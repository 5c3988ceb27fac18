/*
 * Registers BaseCodeValue with the service's type system. It describes the type as an extensible
 * struct of two bounded strings and pairs that description with BaseCodeValueUnmanaged. The
 * constructor builds the type once through CreateDynamicType(false) and hands it to the
 * interpreted plugin base.
 */
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseCodeValuePlugin
    : InterpretedTypePlugin<BaseCodeValue, BaseCodeValueUnmanaged>
    {

        internal BaseCodeValuePlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.BaseCodeValue", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var mgr = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member ids 0 and 1 follow the field order of BaseCodeValueUnmanaged. The true flag
            // in the fifth argument is set only on Code, which matches Code being the one field
            // the native struct handles when keysOnly is set.
            var members = new[]
            {

                new StructMember(
                  "Code",
                  typeFactory.CreateString(20),
                  0,
                  false,
                  true,
                  false),

                new StructMember(
                  "Value",
                  typeFactory.CreateString(80),
                  1,
                  false,
                  false,
                  false),
            };

            var dynamicType =
                mgr.CreateTypeWithAccessInfo<BaseCodeValueUnmanaged>(
                    typeFactory
                        .BuildStruct()
                        .WithExtensibility(ExtensibilityKind.Extensible)
                        .WithName(
                            "DradeZa::Feed::ServiceContract::BaseCodeValue")
                        .AddMembers(members));

            return dynamicType;
        }

    }

}
