/*
 * Describes the BaseTiming sample to the Renlarex DDS layer as a dynamic struct type and pairs
 * that type with BaseTimingUnmanaged through the interpreted plugin base class. The plugin
 * constructor builds the type once by calling CreateDynamicType with false, and that flag chooses
 * the type factory taken from the shared ServiceEnvironment instance. The struct holds three
 * bounded time strings and a boolean, and none of them is a key.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseTimingPlugin : InterpretedTypePlugin<BaseTiming, BaseTimingUnmanaged>
    {
        

        /// <summary>
        /// The second argument is false here, as it is in the other plugins whose types declare no
        /// key member; none of BaseTiming's four members sets isKey.
        /// </summary>
        internal BaseTimingPlugin() : base(
            "global::DradeZa.Feed.ServiceContract.BaseTiming",
            false,
            CreateDynamicType(false)) { }
        
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            
            // Member ids run from 0 to 3 in declaration order, and each of the three time strings
            // is bounded to 12 characters.
            StructMember[] topicTypeStructMembers = {
                new StructMember(
                    name: "TimePlayed",
                    type: typeFactory.CreateString(12),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TimePlayedMin",
                    type: typeFactory.CreateString(12),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TimeIn",
                    type: typeFactory.CreateString(12),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "IsGoalKeeperIn",
                    type: typeFactory.GetPrimitiveType<Boolean>(),
                    id: 3,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            
            // Appendable extensibility, an XTypes setting, lets a later definition add members
            // after IsGoalKeeperIn and stay compatible with this one; the type name uses ::
            // separators instead of the C# dots.
            DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<
                BaseTimingUnmanaged>(
                typeFactory
                    .BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::BaseTiming")
                    .AddMembers(topicTypeStructMembers));
            
            return type;
        }

    }
}
