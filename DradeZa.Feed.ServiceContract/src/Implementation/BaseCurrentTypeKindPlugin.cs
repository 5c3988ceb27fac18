/*
 * Builds the BaseCurrentTypeKind dynamic enum of six members, 0 to 5, with appendable
 * extensibility, and gives it to the enum plugin base at construction.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using System;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseCurrentTypeKindPlugin : EnumTypePlugin
    {
        public BaseCurrentTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(Boolean isPublic = true)
        {
            DynamicTypeFactory factory = (DynamicTypeFactory) Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Ordinals follow the declaration order, so RANK1 is 4 and RANK3 is 5; a received
            // value of 5 therefore reads as RANK3 and not as a rank number.
            return
                factory
                    .BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseCurrentTypeKind")
                    .AddMember(new EnumMember("UNDEFINED", (Int32)0))
                    .AddMember(new EnumMember("LAST", (Int32)1))
                    .AddMember(new EnumMember("CURRENT", (Int32)2))
                    .AddMember(new EnumMember("NEXT", (Int32)3))
                    .AddMember(new EnumMember("RANK1", (Int32)4))
                    .AddMember(new EnumMember("RANK3", (Int32)5))
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .Create();
        }
    }
}
