/*
 * Describes BaseCompetitorPerformance to the type system as an extensible struct holding a
 * ParticipantId bounded at 40 and a sequence of BasePerformance. It binds that description to
 * BaseCompetitorPerformanceUnmanaged. The element type comes from BasePerformanceSupport, so that
 * type's description is built as part of this one.
 */
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseCompetitorPerformancePlugin
    : InterpretedTypePlugin<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>
    {

        internal BaseCompetitorPerformancePlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.BaseCompetitorPerformance", true, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// isPublic chooses the type factory and is passed on to the nested element type, so both
        /// are built the same way. The constructor asks for false.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var mgr = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // ParticipantId carries the true flag, which the native struct mirrors by handling it
            // alone in key-only mode. The sequence bound of int.MaxValue matches the one used in
            // BaseCompetitorPerformanceUnmanaged.Initialize.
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
                  "Performances",
                  mgr.CreateSequenceWithAccessInfo(typeFactory, BasePerformanceSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue),
                  1,
                  false,
                  false,
                  false),
            };

            var dynamicType =
                mgr.CreateTypeWithAccessInfo<BaseCompetitorPerformanceUnmanaged>(
                    typeFactory
                        .BuildStruct()
                        .WithExtensibility(ExtensibilityKind.Extensible)
                        .WithName(
                            "DradeZa::Feed::ServiceContract::BaseCompetitorPerformance")
                        .AddMembers(members));

            return dynamicType;
        }

    }

}
