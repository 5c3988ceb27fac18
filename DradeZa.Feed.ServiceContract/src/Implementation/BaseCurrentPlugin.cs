/*
 * Describes BaseCurrent to the type system as an extensible struct of eight members and binds that
 * description to BaseCurrentUnmanaged. Nested types come from the Support singletons of
 * BaseCurrentTypeKind, BaseCodeValue and BaseResult. The BaseCodeValue description is fetched once
 * for each of the two sequences.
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

    internal class BaseCurrentPlugin
    : InterpretedTypePlugin<BaseCurrent, BaseCurrentUnmanaged>
    {

        internal BaseCurrentPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.BaseCurrent", true, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// isPublic selects the type factory and is forwarded to every nested
        /// GetDynamicTypeInternal call, so the whole tree is built with one setting. The
        /// constructor passes false, while callers relying on the default get true.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var mgr = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids 0 to 7 follow the field order of BaseCurrentUnmanaged. ParticipantId alone sets
            // the fifth argument, matching its key-only handling in the native struct. Advantage,
            // Status and Result set the last argument, and these are the fields the native struct
            // converts through its optional methods.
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
                  "TeamId",
                  typeFactory.CreateString(40),
                  1,
                  false,
                  false,
                  false),

                new StructMember(
                  "Type",
                  BaseCurrentTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                  2,
                  false,
                  false,
                  false),

                new StructMember(
                  "ToBeats",
                  mgr.CreateSequenceWithAccessInfo(typeFactory, BaseCodeValueSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue),
                  3,
                  false,
                  false,
                  false),

                new StructMember(
                  "Advantage",
                  typeFactory.CreateString(10),
                  4,
                  false,
                  false,
                  true),

                new StructMember(
                  "Status",
                  typeFactory.CreateString(16),
                  5,
                  false,
                  false,
                  true),

                new StructMember(
                  "Performances",
                  mgr.CreateSequenceWithAccessInfo(typeFactory, BaseCodeValueSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue),
                  6,
                  false,
                  false,
                  false),

                new StructMember(
                  "Result",
                  BaseResultSupport.Instance.GetDynamicTypeInternal(isPublic),
                  7,
                  false,
                  false,
                  true),
            };

            // The struct name uses the :: scoped form, distinct from the global:: name given to
            // the base constructor.
            var dynamicType =
                mgr.CreateTypeWithAccessInfo<BaseCurrentUnmanaged>(
                    typeFactory
                        .BuildStruct()
                        .WithExtensibility(ExtensibilityKind.Extensible)
                        .WithName(
                            "DradeZa::Feed::ServiceContract::BaseCurrent")
                        .AddMembers(members));

            return dynamicType;
        }

    }

}
