/*
 * Carries BaseBracketCompetitor between managed samples and a native struct for the Renlarex DDS
 * layer, and describes its runtime type. Apart from Pos and the Details sequence, every member is
 * optional: nine strings with small bounds and a nested BasePrevious held in a
 * NativeManagedOptional. ToNative and FromNative hand the nested and sequence members to generic
 * helpers typed with BasePrevious/BasePreviousUnmanaged and BaseExtension/BaseExtensionUnmanaged.
 * Those type pairs must stay in step with the member types given in CreateDynamicType.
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
  /// Unmanaged version of BaseBracketCompetitor optimized for DDS operations.
  /// </summary>
  /// <remarks>
  /// Do not use this type directly.
  /// </remarks>
  public struct BaseBracketCompetitorUnmanaged :
    INativeTopicType<BaseBracketCompetitor> {

    /// <summary>
    /// Pos is a plain Int32 copied by value in both directions, and it is the only required scalar.
    /// </summary>
    private Int32 Pos;
    
    private NativeString StartOrder;
    
    private NativeString Code;
    
    private NativeString Status;
    
    private NativeString WLT;
    
    private NativeString Rank;
    
    private NativeString Result;
    
    private NativeString Diff;
    
    private NativeString QualificationMark;
    
    private NativeString IRM;
    
    /// <summary>
    /// Previous holds the optional nested BasePrevious, and every generic call on it names
    /// BasePreviousUnmanaged as its native form.
    /// </summary>
    private NativeManagedOptional Previous;
    
    /// <summary>
    /// Details is the sequence of BaseExtension entries. Its maximum of int.MaxValue matches the
    /// 2147483647u bound in CreateDynamicType.
    /// </summary>
    private NativeSeq Details;

    /// <summary>
    /// All nine strings are optional, so they are released whatever optionalsOnly is. The flag is
    /// only passed on to Previous and Details for their own contents.
    /// </summary>
    public void Destroy(Boolean optionalsOnly) {
      this.StartOrder.Destroy();
      this.Code.Destroy();
      this.Status.Destroy();
      this.WLT.Destroy();
      this.Rank.Destroy();
      this.Result.Destroy();
      this.Diff.Destroy();
      this.QualificationMark.Destroy();
      this.IRM.Destroy();
      this.Previous.Destroy<BasePrevious, BasePreviousUnmanaged>(optionalsOnly);
      this.Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
    }
    
    /// <summary>
    /// keysOnly does not narrow the read, because no member has the key flag; every member, nested
    /// ones included, is converted.
    /// </summary>
    public void FromNative(BaseBracketCompetitor sample, Boolean keysOnly = false) {
      sample.Pos = this.Pos;
      sample.StartOrder = this.StartOrder.FromNativeOptional();
      sample.Code = this.Code.FromNativeOptional();
      sample.Status = this.Status.FromNativeOptional();
      sample.WLT = this.WLT.FromNativeOptional();
      sample.Rank = this.Rank.FromNativeOptional();
      sample.Result = this.Result.FromNativeOptional();
      sample.Diff = this.Diff.FromNativeOptional();
      sample.QualificationMark = this.QualificationMark.FromNativeOptional();
      sample.IRM = this.IRM.FromNativeOptional();
      BasePrevious previous;
      this.Previous.FromNative<BasePrevious, BasePreviousUnmanaged>(out previous);
      sample.Previous = previous;
      // Details is read into the collection already held by the sample; no new collection is
      // assigned.
      this.Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
    }
    
    /// <summary>
    /// Only Pos and Details are initialized here, with Details starting as an empty sequence
    /// bounded by 0 and int.MaxValue. The optional strings and Previous are not touched.
    /// </summary>
    public void Initialize(Boolean allocatePointers = true, Boolean allocateMemory = true) {
      this.Pos = default;
      this.Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
    }
    
    /// <summary>
    /// Nothing here throws ArgumentNullException, because every string is optional and nulls go
    /// straight to ToNativeOptional. The bounds run from 3 for WLT to 40 for Code and must match
    /// CreateString below.
    /// </summary>
    public void ToNative(BaseBracketCompetitor sample, Boolean keysOnly = false) {
      this.Pos = sample.Pos;
      this.StartOrder.ToNativeOptional(sample.StartOrder, 10);
      this.Code.ToNativeOptional(sample.Code, 40);
      this.Status.ToNativeOptional(sample.Status, 10);
      this.WLT.ToNativeOptional(sample.WLT, 3);
      this.Rank.ToNativeOptional(sample.Rank, 10);
      this.Result.ToNativeOptional(sample.Result, 12);
      this.Diff.ToNativeOptional(sample.Diff, 12);
      this.QualificationMark.ToNativeOptional(sample.QualificationMark, 10);
      this.IRM.ToNativeOptional(sample.IRM, 5);
      this.Previous.ToNative<BasePrevious, BasePreviousUnmanaged>(sample.Previous);
      this.Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
    }
  }

  /// <summary type="impl">
  /// Type plugin for BaseBracketCompetitor, supporting DDS operations.
  /// </summary>
  internal class BaseBracketCompetitorPlugin : InterpretedTypePlugin<BaseBracketCompetitor, BaseBracketCompetitorUnmanaged> {

    /// <summary>
    /// Passes false, because the type declares no key member.
    /// </summary>
    internal BaseBracketCompetitorPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseBracketCompetitor", false, CreateDynamicType(false)) {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true) {
      DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
      TypeSupportFactory tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
      // The sixth argument is true for ids 1 through 10. These are exactly the members the struct
      // converts with the Optional methods or with NativeManagedOptional; Pos and Details leave
      // the flag false.
      var members = new StructMember[] {
        new("Pos", typeFactory.GetPrimitiveType<Int32>(), 0, false, false, false),
        new("StartOrder", typeFactory.CreateString(10), 1, false, false, true),
        new("Code", typeFactory.CreateString(40), 2, false, false, true),
        new("Status", typeFactory.CreateString(10), 3, false, false, true),
        new("WLT", typeFactory.CreateString(3), 4, false, false, true),
        new("Rank", typeFactory.CreateString(10), 5, false, false, true),
        new("Result", typeFactory.CreateString(12), 6, false, false, true),
        new("Diff", typeFactory.CreateString(12), 7, false, false, true),
        new("QualificationMark", typeFactory.CreateString(10), 8, false, false, true),
        new("IRM", typeFactory.CreateString(5), 9, false, false, true),
        new("Previous", BasePreviousSupport.Instance.GetDynamicTypeInternal(isPublic), 10, false, false, true),
        new("Details", tsFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647u), 11, false, false, false),
      };
      DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseBracketCompetitorUnmanaged>(typeFactory.BuildStruct()
          .WithExtensibility(ExtensibilityKind.Appendable)
          .WithName($"DradeZa::Feed::ServiceContract::BaseBracketCompetitor")
          .AddMembers(members));
      return type;
    }
  }
}
