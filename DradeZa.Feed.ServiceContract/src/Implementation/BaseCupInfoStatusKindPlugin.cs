/*
 * Registers BaseCupInfoStatusKind as an appendable dynamic enum of eleven statuses, from UNDEFINED
 * at 0 to PROJECTED at 10. The constructor builds the type with isPublic false, while a call to
 * the static method without an argument passes true, so the two paths hand different flags to
 * GetTypeFactory.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using System;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseCupInfoStatusKindPlugin : EnumTypePlugin
    {
        public BaseCupInfoStatusKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// The whole builder chain runs again on each call, and Create ends the chain by returning
        /// the finished type under its double-colon scoped name.
        /// </summary>
        internal static DynamicType CreateDynamicType(Boolean isPublic = true)
        {
            DynamicTypeFactory factory = (DynamicTypeFactory) Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return
                factory
                    .BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseCupInfoStatusKind")
                    .AddMember(new EnumMember("UNDEFINED", (Int32)0))
                    .AddMember(new EnumMember("STARTLIST", (Int32)1))
                    .AddMember(new EnumMember("LIVE", (Int32)2))
                    .AddMember(new EnumMember("INTERMEDIATE", (Int32)3))
                    .AddMember(new EnumMember("UNCONFIRMED", (Int32)4))
                    .AddMember(new EnumMember("UNOFFICIAL", (Int32)5))
                    .AddMember(new EnumMember("OFFICIAL", (Int32)6))
                    .AddMember(new EnumMember("PARTIAL", (Int32)7))
                    .AddMember(new EnumMember("PROTESTED", (Int32)8))
                    .AddMember(new EnumMember("PROVISIONAL", (Int32)9))
                    .AddMember(new EnumMember("PROJECTED", (Int32)10))
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .Create();
        }
    }
}
