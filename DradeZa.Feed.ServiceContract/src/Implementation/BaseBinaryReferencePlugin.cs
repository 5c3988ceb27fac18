/*
 * Converts BaseBinaryReference, which has four required bounded strings, between managed samples
 * and a native struct, and supplies the runtime type description for its DDS plugin. ToNative
 * rejects a null in any member and copies each one under its length bound. FromNative reads all
 * four back, while Initialize and Destroy manage the string buffers. The type has neither key nor
 * optional members, so keysOnly never narrows a conversion and Destroy with optionalsOnly frees
 * nothing.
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
  /// Unmanaged version of BaseBinaryReference optimized for DDS operations.
  /// </summary>
  /// <remarks>
  /// Do not use this type directly.
  /// </remarks>
  public struct BaseBinaryReferenceUnmanaged :
    INativeTopicType<BaseBinaryReference> {

    private NativeString DocumentCode;
    
    private NativeString DocumentSubcode;
    
    private NativeString DocumentType;
    
    private NativeString DocumentSubtype;

    /// <summary>
    /// All four members are required, so the optionalsOnly path returns before any release.
    /// </summary>
    public void Destroy(Boolean optionalsOnly) {
      if (optionalsOnly) {
        return;
      }
      this.DocumentCode.Destroy();
      this.DocumentSubcode.Destroy();
      this.DocumentType.Destroy();
      this.DocumentSubtype.Destroy();
    }
    
    /// <summary>
    /// Every member is read regardless of keysOnly, since CreateDynamicType marks none of them as a
    /// key.
    /// </summary>
    public void FromNative(BaseBinaryReference sample, Boolean keysOnly = false) {
      sample.DocumentCode = this.DocumentCode.FromNative();
      sample.DocumentSubcode = this.DocumentSubcode.FromNative();
      sample.DocumentType = this.DocumentType.FromNative();
      sample.DocumentSubtype = this.DocumentSubtype.FromNative();
    }
    
    /// <summary>
    /// The lengths 40, 20, 20 and 20 repeat the CreateString bounds below and the bounds used in
    /// ToNative; change them together.
    /// </summary>
    public void Initialize(Boolean allocatePointers = true, Boolean allocateMemory = true) {
      this.DocumentCode.Initialize(40, allocateMemory);
      this.DocumentSubcode.Initialize(20, allocateMemory);
      this.DocumentType.Initialize(20, allocateMemory);
      this.DocumentSubtype.Initialize(20, allocateMemory);
    }
    
    /// <summary>
    /// Checks and copies go member by member in declaration order. A null DocumentType, for
    /// instance, throws after DocumentCode and DocumentSubcode have already been copied. Each
    /// string is copied with the same bound that Initialize uses.
    /// </summary>
    public void ToNative(BaseBinaryReference sample, Boolean keysOnly = false) {
      if (sample.DocumentCode == null) {
        throw new ArgumentNullException("DocumentCode", "Non-optional string DocumentCode cannot be null.");
      }
      this.DocumentCode.ToNative(sample.DocumentCode, 40);
      if (sample.DocumentSubcode == null) {
        throw new ArgumentNullException("DocumentSubcode", "Non-optional string DocumentSubcode cannot be null.");
      }
      this.DocumentSubcode.ToNative(sample.DocumentSubcode, 20);
      if (sample.DocumentType == null) {
        throw new ArgumentNullException("DocumentType", "Non-optional string DocumentType cannot be null.");
      }
      this.DocumentType.ToNative(sample.DocumentType, 20);
      if (sample.DocumentSubtype == null) {
        throw new ArgumentNullException("DocumentSubtype", "Non-optional string DocumentSubtype cannot be null.");
      }
      this.DocumentSubtype.ToNative(sample.DocumentSubtype, 20);
    }
  }

  /// <summary type="impl">
  /// Type plugin for BaseBinaryReference, supporting DDS operations.
  /// </summary>
  internal class BaseBinaryReferencePlugin : InterpretedTypePlugin<BaseBinaryReference, BaseBinaryReferenceUnmanaged> {

    /// <summary>
    /// Passes false, like the other plugins here whose types carry no key member.
    /// </summary>
    internal BaseBinaryReferencePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseBinaryReference", false, CreateDynamicType(false)) {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true) {
      DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
      TypeSupportFactory tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
      // Ids 0 to 3 follow declaration order. None of them has the key or optional flag set, which
      // is why the struct uses only the plain string conversions.
      var members = new StructMember[] {
        new("DocumentCode", typeFactory.CreateString(40), 0, false, false, false),
        new("DocumentSubcode", typeFactory.CreateString(20), 1, false, false, false),
        new("DocumentType", typeFactory.CreateString(20), 2, false, false, false),
        new("DocumentSubtype", typeFactory.CreateString(20), 3, false, false, false),
      };
      // The builder is made Appendable and named with the scoped :: form before the members are
      // added, and the type is built against BaseBinaryReferenceUnmanaged.
      DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseBinaryReferenceUnmanaged>(typeFactory.BuildStruct()
          .WithExtensibility(ExtensibilityKind.Appendable)
          .WithName($"DradeZa::Feed::ServiceContract::BaseBinaryReference")
          .AddMembers(members));
      return type;
    }
  }
}
