/*
 * Builds the dynamic type description of BaseStart and registers it through a plugin that pairs
 * the managed BaseStart with BaseStartUnmanaged. The type is an appendable struct of eighteen
 * members with ids 0 to 17. Most members are bounded strings or booleans marked optional by their
 * last constructor argument. Order is the only member with the fifth argument set, and three
 * members are sequences of other feed types.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.TypeInfo;
using Renlarex.Types.Dynamic;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseStartPlugin : InterpretedTypePlugin<BaseStart, BaseStartUnmanaged>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal BaseStartPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseStart", true, CreateDynamicType(false))
        {

        }
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] members = new StructMember[]
            {
                new StructMember("Order", typeFactory.GetPrimitiveType<Int32>(), 0, false, true, false),
                new StructMember("Bib", typeFactory.CreateString(10), 1, false, false, true),
                new StructMember("Position", typeFactory.CreateString(40), 2, false, false, true),
                new StructMember("PositionGroup", typeFactory.CreateString(40), 3, false, false, true),
                new StructMember("Row", typeFactory.CreateString(10), 4, false, false, true),
                new StructMember("StartTime", typeFactory.CreateString(12), 5, false, false, true),
                new StructMember("Color", typeFactory.CreateString(10), 6, false, false, true),
                new StructMember("FactoredPercentage", typeFactory.CreateString(10), 7, false, false, true),
                new StructMember("Class", typeFactory.CreateString(10), 8, false, false, true),
                new StructMember("Role", typeFactory.CreateString(40), 9, false, false, true),
                new StructMember("UniformNumber", typeFactory.CreateString(5), 10, false, false, true),
                new StructMember("IsStarting", typeFactory.GetPrimitiveType<System.Boolean>(), 11, false, false, true),
                new StructMember("IsGoalKeeper", typeFactory.GetPrimitiveType<System.Boolean>(), 12, false, false, true),
                new StructMember("RelatedParticipants", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseActorSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 13, false, false, false),
                new StructMember("Card", typeFactory.CreateString(10), 14, false, false, true),
                new StructMember("Status", typeFactory.CreateString(20), 15, false, false, true),
                new StructMember("PlannedElements", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseElementSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 16, false, false, false),
                new StructMember("Details", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 17, false, false, false)
            };

            // Under appendable extensibility, new members may only be added after Details with the
            // next id, and existing ids must not be renumbered.
            DynamicType type = supportFactory.CreateTypeWithAccessInfo<BaseStartUnmanaged>(
                typeFactory.BuildStruct()
                         .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                         .WithName("DradeZa::Feed::ServiceContract::BaseStart")
                         .AddMembers(members));
            return type;
        }
    }
}
