/*
 * Converts BaseBracket between managed samples and a native struct and describes its runtime type
 * for the DDS plugin. The struct holds a required Code string, two Int32s, a boolean stored as a
 * byte, and two sequences, Competitors and Details. Their elements are converted through the
 * BaseBracketCompetitor and BaseExtension unmanaged structs. The member order and types in
 * CreateDynamicType mirror the struct's fields, and the element types given there must match the
 * generic arguments used in the conversions.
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
  /// Unmanaged version of BaseBracket optimized for DDS operations.
  /// </summary>
  /// <remarks>
  /// Do not use this type directly.
  /// </remarks>
  public struct BaseBracketUnmanaged :
    INativeTopicType<BaseBracket> {

    private NativeString Code;
    
    private Int32 Phase;
    
    private Int32 Pos;
    
    private NativeSeq Competitors;
    
    #pragma warning disable 414
    /// <summary>
    /// IsHomeAwaySwitched is kept as a byte. ToNative stores 1 for true and 0 for false through
    /// Convert.ToByte, and FromNative treats any nonzero byte as true.
    /// </summary>
    private byte IsHomeAwaySwitched;
    #pragma warning restore 414
    
    private NativeSeq Details;

    /// <summary>
    /// Both sequences receive optionalsOnly and are released first. The early return then keeps
    /// Code, the only required string, unless a full release is requested.
    /// </summary>
    public void Destroy(Boolean optionalsOnly) {
      this.Competitors.Destroy<BaseBracketCompetitor, BaseBracketCompetitorUnmanaged>(optionalsOnly);
      this.Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
      if (optionalsOnly) {
        return;
      }
      this.Code.Destroy();
    }
    
    /// <summary>
    /// No member is a key, so keysOnly changes nothing here. Both sequences are read into the
    /// collections the sample already holds.
    /// </summary>
    public void FromNative(BaseBracket sample, Boolean keysOnly = false) {
      sample.Code = this.Code.FromNative();
      sample.Phase = this.Phase;
      sample.Pos = this.Pos;
      this.Competitors.FromNative<BaseBracketCompetitor, BaseBracketCompetitorUnmanaged>(sample.Competitors, false);
      sample.IsHomeAwaySwitched = Convert.ToBoolean(this.IsHomeAwaySwitched);
      this.Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
    }
    
    /// <summary>
    /// Code gets a 20-character buffer, matching its CreateString bound. Each sequence starts empty
    /// with a maximum of int.MaxValue, the same value as the 2147483647u bound below.
    /// </summary>
    public void Initialize(Boolean allocatePointers = true, Boolean allocateMemory = true) {
      this.Code.Initialize(20, allocateMemory);
      this.Phase = default;
      this.Pos = default;
      this.Competitors.Initialize<BaseBracketCompetitor, BaseBracketCompetitorUnmanaged>(0, int.MaxValue, allocateMemory);
      this.IsHomeAwaySwitched = default;
      this.Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
    }
    
    /// <summary>
    /// Only Code is null-checked, and because it is checked first, a null Code throws before
    /// anything is written.
    /// </summary>
    public void ToNative(BaseBracket sample, Boolean keysOnly = false) {
      if (sample.Code == null) {
        throw new ArgumentNullException("Code", "Non-optional string Code cannot be null.");
      }
      this.Code.ToNative(sample.Code, 20);
      this.Phase = sample.Phase;
      this.Pos = sample.Pos;
      this.Competitors.ToNative<BaseBracketCompetitor, BaseBracketCompetitorUnmanaged>(sample.Competitors, false);
      this.IsHomeAwaySwitched = Convert.ToByte(sample.IsHomeAwaySwitched);
      this.Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
    }
  }

  /// <summary type="impl">
  /// Type plugin for BaseBracket, supporting DDS operations.
  /// </summary>
  internal class BaseBracketPlugin : InterpretedTypePlugin<BaseBracket, BaseBracketUnmanaged> {

    /// <summary>
    /// Passes false, as does every plugin here whose type has no key member.
    /// </summary>
    internal BaseBracketPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseBracket", false, CreateDynamicType(false)) {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true) {
      DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
      TypeSupportFactory tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
      // All six members have both flags false. Competitors and Details are sequences of the nested
      // types returned by the support singletons, each bounded at 2147483647, which is
      // int.MaxValue.
      var members = new StructMember[] {
        new("Code", typeFactory.CreateString(20), 0, false, false, false),
        new("Phase", typeFactory.GetPrimitiveType<Int32>(), 1, false, false, false),
        new("Pos", typeFactory.GetPrimitiveType<Int32>(), 2, false, false, false),
        new("Competitors", tsFactory.CreateSequenceWithAccessInfo(typeFactory, BaseBracketCompetitorSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647u), 3, false, false, false),
        new("IsHomeAwaySwitched", typeFactory.GetPrimitiveType<Boolean>(), 4, false, false, false),
        new("Details", tsFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647u), 5, false, false, false),
      };
      DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseBracketUnmanaged>(typeFactory.BuildStruct()
          .WithExtensibility(ExtensibilityKind.Appendable)
          .WithName($"DradeZa::Feed::ServiceContract::BaseBracket")
          .AddMembers(members));
      return type;
    }
  }
}
