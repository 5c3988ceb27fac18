/*
 * Describes BaseCupInfo to the type system as an extensible struct of seven members and binds it
 * to BaseCupInfoUnmanaged. The timestamp and status types come from BaseDateTimeSupport and
 * BaseCupInfoStatusKindSupport. The constructor builds the description once with isPublic false
 * and passes it to the interpreted plugin base.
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

    internal class BaseCupInfoPlugin
    : InterpretedTypePlugin<BaseCupInfo, BaseCupInfoUnmanaged>
    {

        /// <summary>
        /// The second argument is false here, as for BaseDateTime. The plugins whose types flag a
        /// member in the fifth StructMember argument pass true.
        /// </summary>
        internal BaseCupInfoPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.BaseCupInfo", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var mgr = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids 0 to 6 follow the field order of BaseCupInfoUnmanaged. No member sets the fifth
            // argument, which matches the native struct having no key-only handling. Last, Type
            // and TypeModifier set the last argument, and they are exactly the fields the native
            // struct converts with the Optional methods, using the same bound of 80.
            var members = new[]
            {

                new StructMember(
                  "X",
                  typeFactory.GetPrimitiveType<int>(),
                  0,
                  false,
                  false,
                  false),

                new StructMember(
                  "Y",
                  typeFactory.GetPrimitiveType<int>(),
                  1,
                  false,
                  false,
                  false),

                new StructMember(
                  "TimeStamp",
                  BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                  2,
                  false,
                  false,
                  false),

                new StructMember(
                  "Last",
                  typeFactory.CreateString(80),
                  3,
                  false,
                  false,
                  true),

                new StructMember(
                  "Type",
                  typeFactory.CreateString(80),
                  4,
                  false,
                  false,
                  true),

                new StructMember(
                  "TypeModifier",
                  typeFactory.CreateString(80),
                  5,
                  false,
                  false,
                  true),

                new StructMember(
                  "Status",
                  BaseCupInfoStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                  6,
                  false,
                  false,
                  false),
            };

            // The struct is built with the scoped :: name, which differs from the global:: name
            // the constructor registers.
            var dynamicType =
                mgr.CreateTypeWithAccessInfo<BaseCupInfoUnmanaged>(
                    typeFactory
                        .BuildStruct()
                        .WithExtensibility(ExtensibilityKind.Extensible)
                        .WithName(
                            "DradeZa::Feed::ServiceContract::BaseCupInfo")
                        .AddMembers(members));

            return dynamicType;
        }

    }

}
