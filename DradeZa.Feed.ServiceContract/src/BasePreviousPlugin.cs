/*
 * Builds and registers the type plugin for BasePrevious. The constructor hands
 * InterpretedTypePlugin the fully qualified managed type name, false, and a dynamic type from
 * CreateDynamicType(false). CreateDynamicType gets the type factory and the type support factory
 * from the ServiceEnvironment singleton. It describes four members at indices 0 to 3 and builds an
 * appendable struct under the scoped name. Three members are bounded strings. The fourth is a
 * sequence whose element type comes from BaseExtensionSupport, so that type must be obtainable
 * before this one is built.
 */
using System;
using Dds = Renlarex.Dds.Core;
using Renlarex.Serialization.Cdr;
using Renlarex.Dds.NativeInterface.TypePlugin;
using XTypes = Renlarex.Types;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract
{
    namespace Implementation
    {

        internal class BasePreviousPlugin : InterpretedTypePlugin<BasePrevious, BasePreviousUnmanaged>
        {
            internal BasePreviousPlugin()
                :base(
                    "global::DradeZa.Feed.ServiceContract.BasePrevious",
                    false,
                    CreateDynamicType(false))
            {
            }

            /// <summary>
            /// isPublic selects the type factory and is also forwarded to BaseExtensionSupport, so
            /// the element type of Details comes from the same kind of factory; the plugin
            /// constructor always passes false.
            /// </summary>
            public static XTypes.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
            {
                XTypes.Dynamic.DynamicTypeFactory factory =
                    Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                TypeSupportFactory tsFactory = Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

                // The string bounds are 80 for TournamentNodeId, 3 for WinnerLooserFlag and 20 for
                // Value, and Details gets Int32.MaxValue cast to uint as its sequence bound. The
                // indices 0 to 3 fix the member order.
                XTypes.Dynamic.StructMember[] members = new XTypes.Dynamic.StructMember[]
                {
                    new XTypes.Dynamic.StructMember(
                        "TournamentNodeId",
                        factory.CreateString(80),
                        0,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "WinnerLooserFlag",
                        factory.CreateString(3),
                        1,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "Value",
                        factory.CreateString(20),
                        2,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "Details",
                        tsFactory.CreateSequenceWithAccessInfo(
                            factory,
                            BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),
                            (uint)Int32.MaxValue),
                        3,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/)
		        };

                // The struct description is bound to BasePreviousUnmanaged, the unmanaged type
                // named in the plugin's generic arguments, and the result is returned as built.
                XTypes.Dynamic.DynamicType type = tsFactory.CreateTypeWithAccessInfo<BasePreviousUnmanaged>(
                    factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName("DradeZa::Feed::ServiceContract::BasePrevious")
                        .AddMembers(members));
                return type;
            }
        }
    }
}
