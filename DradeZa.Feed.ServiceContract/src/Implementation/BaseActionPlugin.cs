/*
 * Builds the runtime type description of BaseAction for the Renlarex DDS layer and passes it to
 * the interpreted plugin base, which pairs BaseAction with BaseActionUnmanaged. CreateDynamicType
 * gathers nineteen members with ids 0 through 18 from the environment's type factories. It nests
 * the types of BaseActor, BaseScore, BaseLocation, BaseRally, BaseDateTime and BaseExtension
 * through their support singletons. The constructor calls it with isPublic false.
 */
using System;
using System.Runtime.CompilerServices;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Dynamic;
using Renlarex.Dds.NativeInterface.Membership;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topic;
using Renlarex.Serialization.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Utils.NativeInterface;

namespace DradeZa.Feed.ServiceContract.Implementation {
  /// <summary type="impl">
  /// Type plugin for BaseAction, supporting DDS operations.
  /// </summary>
  internal class BaseActionPlugin : InterpretedTypePlugin<BaseAction, BaseActionUnmanaged> {

    /// <summary>
    /// The true flag is also passed by the BaseActor and BaseCodeDescription plugins, whose types
    /// set the key flag on some members; the other plugins in this set pass false.
    /// </summary>
    internal BaseActionPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseAction", true, CreateDynamicType(false)) {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true) {
      // isPublic selects the type factory and is handed on to every nested support call, so a
      // single call builds the whole type, nested members included, from the same factory.
      DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
      TypeSupportFactory tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
      // Each entry gives a name, a type and an id, with ids running 0 to 18 in declaration order.
      // The fifth argument is true only for ActionId, as it is for the key members of BaseActor.
      // The sixth is true for members such as RelatedActionId and Score, the flag that other
      // structs here pair with optional conversions. The sequence bound 2147483647u equals
      // int.MaxValue.
      var members = new StructMember[] {
        new("ActionId", typeFactory.CreateString(36), 0, false, true, false),
        new("RelatedActionId", typeFactory.CreateString(36), 1, false, false, true),
        new("Order", typeFactory.GetPrimitiveType<Int32>(), 2, false, false, false),
        new("Actors", tsFactory.CreateSequenceWithAccessInfo(typeFactory, BaseActorSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647u), 3, false, false, false),
        new("Category", typeFactory.CreateString(20), 4, false, false, false),
        new("Type", typeFactory.CreateString(20), 5, false, false, false),
        new("SubType", typeFactory.CreateString(20), 6, false, false, false),
        new("ActionDesc", typeFactory.CreateString(200), 7, false, false, true),
        new("Comment", typeFactory.CreateString(200), 8, false, false, true),
        new("Result", typeFactory.CreateString(20), 9, false, false, true),
        new("Score", BaseScoreSupport.Instance.GetDynamicTypeInternal(isPublic), 10, false, false, true),
        new("ShootOut", BaseScoreSupport.Instance.GetDynamicTypeInternal(isPublic), 11, false, false, true),
        new("Lead", BaseScoreSupport.Instance.GetDynamicTypeInternal(isPublic), 12, false, false, true),
        new("Location", BaseLocationSupport.Instance.GetDynamicTypeInternal(isPublic), 13, false, false, true),
        new("Speed", typeFactory.CreateString(10), 14, false, false, true),
        new("Rally", BaseRallySupport.Instance.GetDynamicTypeInternal(isPublic), 15, false, false, true),
        new("TimeStamp", BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 16, false, false, true),
        new("GameTime", typeFactory.CreateString(10), 17, false, false, true),
        new("Details", tsFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647u), 18, false, false, false),
      };
      // The builder is made Appendable and given the scoped name with :: separators before the
      // members are added. The result is then built against BaseActionUnmanaged.
      DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseActionUnmanaged>(typeFactory.BuildStruct()
          .WithExtensibility(ExtensibilityKind.Appendable)
          .WithName($"DradeZa::Feed::ServiceContract::BaseAction")
          .AddMembers(members));
      return type;
    }
  }
}
