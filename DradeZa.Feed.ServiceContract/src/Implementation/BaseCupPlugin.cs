/*
 * Describes BaseCup to the type system as an extensible struct and binds it to BaseCupUnmanaged.
 * The struct holds a bounded ParticipantId and two sequences, one of BaseResult and one of
 * BaseExtension. The element types come from BaseResultSupport and BaseExtensionSupport and are
 * built with the same isPublic value as this type.
 */
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseCupPlugin
    : InterpretedTypePlugin<BaseCup, BaseCupUnmanaged>
    {

        /// <summary>
        /// Passes true as the second argument, like the other plugins here whose types flag
        /// ParticipantId.
        /// </summary>
        internal BaseCupPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.BaseCup", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var mgr = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids 0 to 2 follow the field order of BaseCupUnmanaged. The string bound 40 and both
            // int.MaxValue sequence bounds match those used in BaseCupUnmanaged.Initialize and
            // ToNative. Only ParticipantId carries the flag that matches key-only handling.
            var members = new[]
            {

                new StructMember(
                  "ParticipantId",
                  typeFactory.CreateString(40),
                  0,
                  false,
                  true,
                  false),

                new StructMember(
                  "Results",
                  mgr.CreateSequenceWithAccessInfo(typeFactory, BaseResultSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue),
                  1,
                  false,
                  false,
                  false),

                new StructMember(
                  "Details",
                  mgr.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue),
                  2,
                  false,
                  false,
                  false),
            };

            var dynamicType =
                mgr.CreateTypeWithAccessInfo<BaseCupUnmanaged>(
                    typeFactory
                        .BuildStruct()
                        .WithExtensibility(ExtensibilityKind.Extensible)
                        .WithName(
                            "DradeZa::Feed::ServiceContract::BaseCup")
                        .AddMembers(members));

            return dynamicType;
        }

    }

}
