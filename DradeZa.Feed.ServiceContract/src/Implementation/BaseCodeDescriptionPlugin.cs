/*
 * Maps BaseCodeDescription, a keyed pair of bounded strings, between managed samples and a native
 * struct, and supplies its runtime type description. Code is the key and is always converted,
 * while Description is skipped when keysOnly is set. Both strings are required, so ToNative throws
 * on a null in either one it reaches.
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
  /// Unmanaged version of BaseCodeDescription optimized for DDS operations.
  /// </summary>
  /// <remarks>
  /// Do not use this type directly.
  /// </remarks>
  public struct BaseCodeDescriptionUnmanaged :
    INativeTopicType<BaseCodeDescription> {

    private NativeString Code;
    
    private NativeString Description;

    /// <summary>
    /// Neither string is optional, so optionalsOnly true returns without freeing anything.
    /// </summary>
    public void Destroy(Boolean optionalsOnly) {
      if (optionalsOnly) {
        return;
      }
      this.Code.Destroy();
      this.Description.Destroy();
    }
    
    /// <summary>
    /// With keysOnly only Code is read, and Description keeps its previous value on the sample.
    /// </summary>
    public void FromNative(BaseCodeDescription sample, Boolean keysOnly = false) {
      sample.Code = this.Code.FromNative();
      if (keysOnly) {
        return;
      }
      sample.Description = this.Description.FromNative();
    }
    
    /// <summary>
    /// The 20- and 80-character buffers match the CreateString bounds below and the lengths used in
    /// ToNative.
    /// </summary>
    public void Initialize(Boolean allocatePointers = true, Boolean allocateMemory = true) {
      this.Code.Initialize(20, allocateMemory);
      this.Description.Initialize(80, allocateMemory);
    }
    
    /// <summary>
    /// For example, keysOnly true with a null Description copies Code and returns without throwing.
    /// keysOnly false with the same sample throws after Code has already been written.
    /// </summary>
    public void ToNative(BaseCodeDescription sample, Boolean keysOnly = false) {
      if (sample.Code == null) {
        throw new ArgumentNullException("Code", "Non-optional string Code cannot be null.");
      }
      this.Code.ToNative(sample.Code, 20);
      if (keysOnly) {
        return;
      }
      if (sample.Description == null) {
        throw new ArgumentNullException("Description", "Non-optional string Description cannot be null.");
      }
      this.Description.ToNative(sample.Description, 80);
    }
  }

  /// <summary type="impl">
  /// Type plugin for BaseCodeDescription, supporting DDS operations.
  /// </summary>
  internal class BaseCodeDescriptionPlugin : InterpretedTypePlugin<BaseCodeDescription, BaseCodeDescriptionUnmanaged> {

    /// <summary>
    /// Passes true, like the other plugins whose types carry a key member.
    /// </summary>
    internal BaseCodeDescriptionPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseCodeDescription", true, CreateDynamicType(false)) {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true) {
      DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
      TypeSupportFactory tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
      // The fifth argument marks Code, the member handled in key-only mode. Description has all
      // flags false.
      var members = new StructMember[] {
        new("Code", typeFactory.CreateString(20), 0, false, true, false),
        new("Description", typeFactory.CreateString(80), 1, false, false, false),
      };
      DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseCodeDescriptionUnmanaged>(typeFactory.BuildStruct()
          .WithExtensibility(ExtensibilityKind.Appendable)
          .WithName($"DradeZa::Feed::ServiceContract::BaseCodeDescription")
          .AddMembers(members));
      return type;
    }
  }
}
