/*
 * Defines BaseCompleteResultMedalKind as an appendable dynamic enum of six members, numbered 0 to
 * 5, and gives it to the enum plugin base, which builds it with isPublic set to false.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using System;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseCompleteResultMedalKindPlugin : EnumTypePlugin
    {
        public BaseCompleteResultMedalKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(Boolean isPublic = true)
        {
            DynamicTypeFactory factory = (DynamicTypeFactory) Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Each AddMember pairs a name with a fixed ordinal, so a value of 4 reads as M and 5
            // as NN; a member added after NN keeps the numbering contiguous at 6.
            return
                factory
                    .BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseCompleteResultMedalKind")
                    .AddMember(new EnumMember("UNDEFINED", (Int32)0))
                    .AddMember(new EnumMember("GOLD", (Int32)1))
                    .AddMember(new EnumMember("SILVER", (Int32)2))
                    .AddMember(new EnumMember("BRONZE", (Int32)3))
                    .AddMember(new EnumMember("M", (Int32)4))
                    .AddMember(new EnumMember("NN", (Int32)5))
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .Create();
        }
    }
}
