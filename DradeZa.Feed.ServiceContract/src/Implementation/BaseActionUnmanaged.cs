/*
 * Holds the native layout of a BaseAction and copies samples between it and the managed object.
 * Many members here are optional. Six strings use the Optional variants of ToNative and
 * FromNative, and six nested values (three scores, a location, a rally and a timestamp) sit in
 * NativeManagedOptional fields. ActionId is the only member copied on a keys-only call. Initialize
 * prepares only ActionId, Order, the three other required strings and the two sequences, while
 * Destroy and ToNative cover every member.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin.Sequence;

namespace DradeZa.Feed.ServiceContract.Implementation
{
public struct BaseActionUnmanaged : INativeTopicType<global::DradeZa.Feed.ServiceContract.BaseAction>
{
    /// <summary>
    /// The required strings are ActionId, Category, Type and SubType. RelatedActionId, ActionDesc,
    /// Comment, Result, Speed and GameTime are optional and may be null on the managed side.
    /// </summary>
    private NativeString ActionId;
    private NativeString RelatedActionId;
    private int Order;
    private NativeSeq Actors;
    private NativeString Category;
    private NativeString Type;
    private NativeString SubType;
    private NativeString ActionDesc;
    private NativeString Comment;
    private NativeString Result;
    private NativeManagedOptional Score;
    private NativeManagedOptional ShootOut;
    private NativeManagedOptional Lead;
    private NativeManagedOptional Location;
    private NativeString Speed;
    private NativeManagedOptional Rally;
    private NativeManagedOptional TimeStamp;
    private NativeString GameTime;
    private NativeSeq Details;

    /// <summary>
    /// Before the optionalsOnly check, the optional strings are destroyed unconditionally, and the
    /// optional nested values and both sequences receive the flag. Only the four required strings
    /// depend on a full destroy.
    /// </summary>
    public void Destroy(bool optionalsOnly)
    {
        this.RelatedActionId.Destroy();
this.Actors.Destroy<global::DradeZa.Feed.ServiceContract.BaseActor, global::DradeZa.Feed.ServiceContract.Implementation.BaseActorUnmanaged>(optionalsOnly);
        this.ActionDesc.Destroy();
        this.Comment.Destroy();
        this.Result.Destroy();
this.Score.Destroy<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(optionalsOnly);
this.ShootOut.Destroy<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(optionalsOnly);
this.Lead.Destroy<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(optionalsOnly);
this.Location.Destroy<global::DradeZa.Feed.ServiceContract.BaseLocation, global::DradeZa.Feed.ServiceContract.Implementation.BaseLocationUnmanaged>(optionalsOnly);
        this.Speed.Destroy();
this.Rally.Destroy<global::DradeZa.Feed.ServiceContract.BaseRally, global::DradeZa.Feed.ServiceContract.Implementation.BaseRallyUnmanaged>(optionalsOnly);
this.TimeStamp.Destroy<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(optionalsOnly);
        this.GameTime.Destroy();
this.Details.Destroy<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(optionalsOnly);
        if (optionalsOnly)
        {
            return;
        }

        this.ActionId.Destroy();
        this.Category.Destroy();
        this.Type.Destroy();
        this.SubType.Destroy();

    }

    public void FromNative(global::DradeZa.Feed.ServiceContract.BaseAction sample, bool keysOnly = false)
    {
        // ActionId is the only field filled on a keys-only read, and everything after the return
        // is skipped.
        sample.ActionId = this.ActionId.FromNative();

        if (keysOnly)
        {
            return;
        }
        // FromNativeOptional is used for the optional strings, while Category, Type and SubType
        // use FromNative, pairing with the ToNativeOptional or ToNative choice made when writing.
        sample.RelatedActionId = this.RelatedActionId.FromNativeOptional();
        sample.Order = this.Order;
// Actors is filled into whatever sample.Actors already refers to; nothing is assigned to
// sample.Actors.
this.Actors.FromNative<global::DradeZa.Feed.ServiceContract.BaseActor, global::DradeZa.Feed.ServiceContract.Implementation.BaseActorUnmanaged>(sample.Actors, false);
        sample.Category = this.Category.FromNative();
        sample.Type = this.Type.FromNative();
        sample.SubType = this.SubType.FromNative();
        sample.ActionDesc = this.ActionDesc.FromNativeOptional();
        sample.Comment = this.Comment.FromNativeOptional();
        sample.Result = this.Result.FromNativeOptional();
{
   global::DradeZa.Feed.ServiceContract.BaseScore __t;
   this.Score.FromNative<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(out __t);
   sample.Score = __t;
}
{
   global::DradeZa.Feed.ServiceContract.BaseScore __t;
   this.ShootOut.FromNative<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(out __t);
   sample.ShootOut = __t;
}
{
   global::DradeZa.Feed.ServiceContract.BaseScore __t;
   this.Lead.FromNative<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(out __t);
   sample.Lead = __t;
}
{
   global::DradeZa.Feed.ServiceContract.BaseLocation __t;
   this.Location.FromNative<global::DradeZa.Feed.ServiceContract.BaseLocation, global::DradeZa.Feed.ServiceContract.Implementation.BaseLocationUnmanaged>(out __t);
   sample.Location = __t;
}
        sample.Speed = this.Speed.FromNativeOptional();
{
   global::DradeZa.Feed.ServiceContract.BaseRally __t;
   this.Rally.FromNative<global::DradeZa.Feed.ServiceContract.BaseRally, global::DradeZa.Feed.ServiceContract.Implementation.BaseRallyUnmanaged>(out __t);
   sample.Rally = __t;
}
{
   global::DradeZa.Feed.ServiceContract.BaseDateTime __t;
   this.TimeStamp.FromNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(out __t);
   sample.TimeStamp = __t;
}
        sample.GameTime = this.GameTime.FromNativeOptional();
this.Details.FromNative<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(sample.Details, false);

    }

    public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
    {
        // ActionId gets a bound of 36 and Category, Type and SubType get 20 each, matching the
        // lengths ToNative passes; Order starts at 0.
        this.ActionId.Initialize(36, allocateMemory);
        this.Order = 0;
// Actors and Details may each hold from 0 up to Int32.MaxValue elements.
this.Actors.Initialize<global::DradeZa.Feed.ServiceContract.BaseActor, global::DradeZa.Feed.ServiceContract.Implementation.BaseActorUnmanaged>(0, Int32.MaxValue, allocateMemory);
        this.Category.Initialize(20, allocateMemory);
        this.Type.Initialize(20, allocateMemory);
        this.SubType.Initialize(20, allocateMemory);
this.Details.Initialize<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
    }

    public void ToNative(global::DradeZa.Feed.ServiceContract.BaseAction sample, bool keysOnly = false)
    {
        // ActionId is validated and written before the keysOnly return, since it is the only
        // member a keys-only write stores.
        if (sample.ActionId == null)
        {
            throw new System.ArgumentNullException("ActionId", "Non-optional string ActionId cannot be null.");
        }
        this.ActionId.ToNative(sample.ActionId, 36);

        if (keysOnly)
        {
            return;
        }
        // RelatedActionId shares ActionId's bound of 36, ActionDesc and Comment allow 200, Result
        // 20, and Speed and GameTime 10. Optional strings get no null check and go through
        // ToNativeOptional.
        this.RelatedActionId.ToNativeOptional(sample.RelatedActionId, 36);
        this.Order = sample.Order;
this.Actors.ToNative<global::DradeZa.Feed.ServiceContract.BaseActor, global::DradeZa.Feed.ServiceContract.Implementation.BaseActorUnmanaged>(sample.Actors, false);
        // Required strings are checked one at a time, so a null Category throws after
        // RelatedActionId, Order and Actors have already been written.
        if (sample.Category == null)
        {
            throw new System.ArgumentNullException("Category", "Non-optional string Category cannot be null.");
        }
        this.Category.ToNative(sample.Category, 20);
        if (sample.Type == null)
        {
            throw new System.ArgumentNullException("Type", "Non-optional string Type cannot be null.");
        }
        this.Type.ToNative(sample.Type, 20);
        if (sample.SubType == null)
        {
            throw new System.ArgumentNullException("SubType", "Non-optional string SubType cannot be null.");
        }
        this.SubType.ToNative(sample.SubType, 20);
        this.ActionDesc.ToNativeOptional(sample.ActionDesc, 200);
        this.Comment.ToNativeOptional(sample.Comment, 200);
        this.Result.ToNativeOptional(sample.Result, 20);
        // Optional nested values are passed straight through with no null check here, unlike the
        // required strings above.
        this.Score.ToNative<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(sample.Score);
        this.ShootOut.ToNative<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(sample.ShootOut);
        this.Lead.ToNative<global::DradeZa.Feed.ServiceContract.BaseScore, global::DradeZa.Feed.ServiceContract.Implementation.BaseScoreUnmanaged>(sample.Lead);
        this.Location.ToNative<global::DradeZa.Feed.ServiceContract.BaseLocation, global::DradeZa.Feed.ServiceContract.Implementation.BaseLocationUnmanaged>(sample.Location);
        this.Speed.ToNativeOptional(sample.Speed, 10);
        this.Rally.ToNative<global::DradeZa.Feed.ServiceContract.BaseRally, global::DradeZa.Feed.ServiceContract.Implementation.BaseRallyUnmanaged>(sample.Rally);
        this.TimeStamp.ToNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(sample.TimeStamp);
        this.GameTime.ToNativeOptional(sample.GameTime, 10);
// Details is written last, and its false argument matches the one FromNative passes for the same
// sequence.
this.Details.ToNative<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(sample.Details, false);

    }
}
}
