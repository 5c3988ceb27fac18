/*
 * Maps BaseAdditionalNameTitle between its managed form and a native struct of four bounded
 * strings, and builds the runtime type description used by its DDS plugin. Code and Name are
 * required and go through the plain string conversions. ShortName and LongName are optional and
 * use the Optional variants in both directions. No member carries the key flag, so every
 * conversion handles all four members.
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
  /// Unmanaged version of BaseAdditionalNameTitle optimized for DDS operations.
  /// </summary>
  /// <remarks>
  /// Do not use this type directly.
  /// </remarks>
  public struct BaseAdditionalNameTitleUnmanaged :
    INativeTopicType<BaseAdditionalNameTitle> {

    private NativeString Code;
    
    private NativeString ShortName;
    
    private NativeString Name;
    
    private NativeString LongName;

    /// <summary>
    /// The optional strings are released first and unconditionally. The early return then spares
    /// Code and Name, so optionalsOnly true frees only ShortName and LongName.
    /// </summary>
    public void Destroy(Boolean optionalsOnly) {
      this.ShortName.Destroy();
      this.LongName.Destroy();
      if (optionalsOnly) {
        return;
      }
      this.Code.Destroy();
      this.Name.Destroy();
    }
    
    /// <summary>
    /// Every member is read whatever keysOnly is. The two optional strings go through
    /// FromNativeOptional, matching the optional flag set on them in CreateDynamicType.
    /// </summary>
    public void FromNative(BaseAdditionalNameTitle sample, Boolean keysOnly = false) {
      sample.Code = this.Code.FromNative();
      sample.ShortName = this.ShortName.FromNativeOptional();
      sample.Name = this.Name.FromNative();
      sample.LongName = this.LongName.FromNativeOptional();
    }
    
    /// <summary>
    /// Only the required strings get buffers here: Code at 40 and Name at 200. ShortName and
    /// LongName are not touched.
    /// </summary>
    public void Initialize(Boolean allocatePointers = true, Boolean allocateMemory = true) {
      this.Code.Initialize(40, allocateMemory);
      this.Name.Initialize(200, allocateMemory);
    }
    
    /// <summary>
    /// Required strings throw ArgumentNullException on null, while optional ones are passed through
    /// as they are. A null Name therefore throws after Code and ShortName have been written. The
    /// bounds 40 and 200 must match CreateString below.
    /// </summary>
    public void ToNative(BaseAdditionalNameTitle sample, Boolean keysOnly = false) {
      if (sample.Code == null) {
        throw new ArgumentNullException("Code", "Non-optional string Code cannot be null.");
      }
      this.Code.ToNative(sample.Code, 40);
      this.ShortName.ToNativeOptional(sample.ShortName, 200);
      if (sample.Name == null) {
        throw new ArgumentNullException("Name", "Non-optional string Name cannot be null.");
      }
      this.Name.ToNative(sample.Name, 200);
      this.LongName.ToNativeOptional(sample.LongName, 200);
    }
  }

  /// <summary type="impl">
  /// Type plugin for BaseAdditionalNameTitle, supporting DDS operations.
  /// </summary>
  internal class BaseAdditionalNameTitlePlugin : InterpretedTypePlugin<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged> {

    /// <summary>
    /// Passes false, as do the plugins whose types have no key members.
    /// </summary>
    internal BaseAdditionalNameTitlePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseAdditionalNameTitle", false, CreateDynamicType(false)) {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true) {
      DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
      TypeSupportFactory tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
      // The sixth argument is true for ShortName and LongName, the two members converted with the
      // Optional methods. Code's bound of 40 differs from the 200 used by the other three.
      var members = new StructMember[] {
        new("Code", typeFactory.CreateString(40), 0, false, false, false),
        new("ShortName", typeFactory.CreateString(200), 1, false, false, true),
        new("Name", typeFactory.CreateString(200), 2, false, false, false),
        new("LongName", typeFactory.CreateString(200), 3, false, false, true),
      };
      DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseAdditionalNameTitleUnmanaged>(typeFactory.BuildStruct()
          .WithExtensibility(ExtensibilityKind.Appendable)
          .WithName($"DradeZa::Feed::ServiceContract::BaseAdditionalNameTitle")
          .AddMembers(members));
      return type;
    }
  }
}
