/*
 * Converts BaseActor samples to and from a native struct for the Renlarex DDS layer and describes
 * the matching runtime type. BaseActorUnmanaged holds three bounded native strings and an Int32.
 * ToNative fills it from a managed sample, FromNative copies it back, Initialize sets up the
 * string buffers and Destroy releases them. TeamId and ParticipantId act as the key: with keysOnly
 * they are the only members converted, and CreateDynamicType sets the key flag on exactly those
 * two.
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
  /// <summary type="ImplUnmanaged">
  /// Unmanaged version of BaseActor optimized for DDS operations.
  /// </summary>
  /// <remarks>
  /// Do not use this type directly.
  /// </remarks>
  public struct BaseActorUnmanaged :
    INativeTopicType<BaseActor> {

    private NativeString TeamId;
    
    private NativeString ParticipantId;
    
    private NativeString Role;
    
    private Int32 Order;

    /// <summary>
    /// Only the three strings are released. With optionalsOnly nothing is released, since BaseActor
    /// has no optional members.
    /// </summary>
    public void Destroy(Boolean optionalsOnly) {
      if (optionalsOnly) {
        return;
      }
      this.TeamId.Destroy();
      this.ParticipantId.Destroy();
      this.Role.Destroy();
    }
    
    /// <summary>
    /// The keys are read first, so a key-only read leaves Role and Order on the sample as they
    /// were.
    /// </summary>
    public void FromNative(BaseActor sample, Boolean keysOnly = false) {
      sample.TeamId = this.TeamId.FromNative();
      sample.ParticipantId = this.ParticipantId.FromNative();
      if (keysOnly) {
        return;
      }
      sample.Role = this.Role.FromNative();
      sample.Order = this.Order;
    }
    
    /// <summary>
    /// The buffer lengths 40, 40 and 20 repeat the bounds given to CreateString below and to
    /// ToNative, so keep all three places in step. allocateMemory is passed on to each string.
    /// </summary>
    public void Initialize(Boolean allocatePointers = true, Boolean allocateMemory = true) {
      this.TeamId.Initialize(40, allocateMemory);
      this.ParticipantId.Initialize(40, allocateMemory);
      this.Role.Initialize(20, allocateMemory);
      this.Order = default;
    }
    
    /// <summary>
    /// Each required string is null-checked just before it is copied, so a null Role throws after
    /// both keys have already been written into this struct. For example, a sample with keysOnly
    /// true and a null Role succeeds, because the Role check is never reached.
    /// </summary>
    public void ToNative(BaseActor sample, Boolean keysOnly = false) {
      if (sample.TeamId == null) {
        throw new ArgumentNullException("TeamId", "Non-optional string TeamId cannot be null.");
      }
      this.TeamId.ToNative(sample.TeamId, 40);
      if (sample.ParticipantId == null) {
        throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
      }
      this.ParticipantId.ToNative(sample.ParticipantId, 40);
      if (keysOnly) {
        return;
      }
      if (sample.Role == null) {
        throw new ArgumentNullException("Role", "Non-optional string Role cannot be null.");
      }
      this.Role.ToNative(sample.Role, 20);
      this.Order = sample.Order;
    }
  }

  /// <summary type="impl">
  /// Type plugin for BaseActor, supporting DDS operations.
  /// </summary>
  internal class BaseActorPlugin : InterpretedTypePlugin<BaseActor, BaseActorUnmanaged> {

    /// <summary>
    /// Passes true, like the BaseAction and BaseCodeDescription plugins, whose types declare key
    /// members.
    /// </summary>
    internal BaseActorPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseActor", true, CreateDynamicType(false)) {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true) {
      DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
      TypeSupportFactory tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
      // Ids 0 to 3 follow field order. The fifth argument is true only for TeamId and
      // ParticipantId, the members that ToNative and FromNative handle in key-only mode.
      var members = new StructMember[] {
        new("TeamId", typeFactory.CreateString(40), 0, false, true, false),
        new("ParticipantId", typeFactory.CreateString(40), 1, false, true, false),
        new("Role", typeFactory.CreateString(20), 2, false, false, false),
        new("Order", typeFactory.GetPrimitiveType<Int32>(), 3, false, false, false),
      };
      DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseActorUnmanaged>(typeFactory.BuildStruct()
          .WithExtensibility(ExtensibilityKind.Appendable)
          .WithName($"DradeZa::Feed::ServiceContract::BaseActor")
          .AddMembers(members));
      return type;
    }
  }
}
