/*
 * Builds the dynamic enum type for AnimalSpecieKind, with UNDEFINED as 0 and HORSE as 1 and
 * appendable extensibility, and supplies it to the enum plugin base.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using System;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class AnimalSpecieKindPlugin : EnumTypePlugin
    {
        public AnimalSpecieKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(Boolean isPublic = true)
        {
            // The cast throws InvalidCastException if the environment returns a factory of another
            // type; isPublic is passed on unchanged and is false when the constructor calls.
            DynamicTypeFactory factory = (DynamicTypeFactory) Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return
                factory
                    .BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::AnimalSpecieKind")
                    .AddMember(new EnumMember("UNDEFINED", (Int32)0))
                    .AddMember(new EnumMember("HORSE", (Int32)1))
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .Create();
        }
    }
}
