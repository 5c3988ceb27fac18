/*
 * Describes BaseDateTime to the type system as an extensible struct of one bounded string and four
 * booleans, and binds it to BaseDateTimeUnmanaged. Other types, such as BaseCupInfo for its
 * timestamp, embed this one. The constructor builds the description once with isPublic false and
 * registers it under the global:: name.
 */
using System;
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{

    internal class BaseDateTimePlugin
    : InterpretedTypePlugin<BaseDateTime, BaseDateTimeUnmanaged>
    {

        /// <summary>
        /// The second argument is false, as for BaseCupInfo, and no member here sets the fifth
        /// StructMember flag.
        /// </summary>
        internal BaseDateTimePlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.BaseDateTime", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var mgr = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The four flags are declared as bool primitives, while BaseDateTimeUnmanaged stores
            // them as bytes and converts between the two in its FromNative and ToNative. Ids 0 to
            // 4 follow the field order of that struct.
            var members = new[]
            {

                new StructMember(
                  "DateTime",
                  typeFactory.CreateString(29),
                  0,
                  false,
                  false,
                  false),

                new StructMember(
                  "IsDateHidden",
                  typeFactory.GetPrimitiveType<bool>(),
                  1,
                  false,
                  false,
                  false),

                new StructMember(
                  "IsTimeHidden",
                  typeFactory.GetPrimitiveType<bool>(),
                  2,
                  false,
                  false,
                  false),

                new StructMember(
                  "IsDateEstimated",
                  typeFactory.GetPrimitiveType<bool>(),
                  3,
                  false,
                  false,
                  false),

                new StructMember(
                  "IsTimeEstimated",
                  typeFactory.GetPrimitiveType<bool>(),
                  4,
                  false,
                  false,
                  false),
            };

            var dynamicType =
                mgr.CreateTypeWithAccessInfo<BaseDateTimeUnmanaged>(
                    typeFactory
                        .BuildStruct()
                        .WithExtensibility(ExtensibilityKind.Extensible)
                        .WithName(
                            "DradeZa::Feed::ServiceContract::BaseDateTime")
                        .AddMembers(members));

            return dynamicType;
        }

    }

}
