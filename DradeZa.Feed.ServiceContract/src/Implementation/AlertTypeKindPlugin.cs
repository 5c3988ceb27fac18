/*
 * Describes the AlertTypeKind enumeration to the DDS type system as a dynamic type of seven
 * members, numbered 0 to 6, with appendable extensibility, and hands it to the enum plugin base.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using System;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class AlertTypeKindPlugin : EnumTypePlugin
    {
        /// <summary>
        /// The plugin builds its type from the factory obtained with false, whereas a call to
        /// CreateDynamicType without an argument passes true.
        /// </summary>
        public AlertTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(Boolean isPublic = true)
        {
            DynamicTypeFactory factory = (DynamicTypeFactory) Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Members carry explicit Int32 ordinals, so a value of 5 reads as TICKER; changing an
            // existing name and ordinal pair changes how stored or received values read.
            return
                factory
                    .BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::AlertTypeKind")
                    .AddMember(new EnumMember("UNDEFINED", (Int32)0))
                    .AddMember(new EnumMember("WEATHER", (Int32)1))
                    .AddMember(new EnumMember("CISTICKER", (Int32)2))
                    .AddMember(new EnumMember("RESULTS", (Int32)3))
                    .AddMember(new EnumMember("COMMUNICATION", (Int32)4))
                    .AddMember(new EnumMember("TICKER", (Int32)5))
                    .AddMember(new EnumMember("CUSTOM", (Int32)6))
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .Create();
        }
    }
}
