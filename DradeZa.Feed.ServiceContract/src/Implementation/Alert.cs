/*
 * Converts Alert samples between their managed object form and a native struct, and builds the
 * dynamic type that describes that struct. AlertUnmanaged holds one native field per member: three
 * nested structs, bounded strings, two optional date-times, an enum and a sequence of extensions.
 * Initialize sets the string bounds and the sequence range, ToNative and FromNative copy in each
 * direction, and Destroy releases what was allocated. AlertPlugin hands its base a type from
 * CreateDynamicType built with the non-public factory. That type lists the same twelve members, in
 * the same order and with the same string bounds, as the struct.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin.Sequence;

namespace DradeZa.Feed.ServiceContract.Implementation
{
public struct AlertUnmanaged : INativeTopicType<global::DradeZa.Feed.ServiceContract.Alert>
{
    /// <summary>
    /// Fields follow the member ids 0 to 11 given in CreateDynamicType, and ValidFrom and ValidTo
    /// are the two members with a true sixth argument there.
    /// </summary>
    private BaseSourceUnmanaged Source;
    private StfTimeUnmanaged StfTime;
    private QuamemexTimeCodeUnmanaged TimeCode;
    private NativeString AlertId;
    private NativeManagedOptional ValidFrom;
    private NativeManagedOptional ValidTo;
    private global::DradeZa.Feed.ServiceContract.AlertTypeKind Type;
    private NativeString Place;
    private NativeString Description;
    private NativeString AlertCode;
    private NativeString TournamentNodeId;
    private NativeSeq Details;

    /// <summary>
    /// Nested structs, the optional date-times and the Details sequence receive optionalsOnly and
    /// decide for themselves what to release. The five plain strings are destroyed only on a full
    /// destroy, so a call with optionalsOnly true leaves them allocated.
    /// </summary>
    public void Destroy(bool optionalsOnly)
    {
        this.Source.Destroy(optionalsOnly);
        this.StfTime.Destroy(optionalsOnly);
        this.TimeCode.Destroy(optionalsOnly);
this.ValidFrom.Destroy<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(optionalsOnly);
this.ValidTo.Destroy<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(optionalsOnly);
this.Details.Destroy<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(optionalsOnly);
        if (optionalsOnly)
        {
            return;
        }

        this.AlertId.Destroy();
        this.Place.Destroy();
        this.Description.Destroy();
        this.AlertCode.Destroy();
        this.TournamentNodeId.Destroy();

    }

    public void FromNative(global::DradeZa.Feed.ServiceContract.Alert sample, bool keysOnly = false)
    {
        // AlertId is the one member whose fifth StructMember argument is true in
        // CreateDynamicType, and it is the only one copied when keysOnly is set.
        sample.AlertId = this.AlertId.FromNative();

        if (keysOnly)
        {
            return;
        }
        // Nested members are written into the objects sample already holds; nothing is assigned to
        // sample.Source, sample.StfTime or sample.TimeCode here.
        this.Source.FromNative(sample.Source, keysOnly);
        this.StfTime.FromNative(sample.StfTime, keysOnly);
        this.TimeCode.FromNative(sample.TimeCode, keysOnly);
{
   global::DradeZa.Feed.ServiceContract.BaseDateTime __t;
   this.ValidFrom.FromNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(out __t);
   sample.ValidFrom = __t;
}
{
   global::DradeZa.Feed.ServiceContract.BaseDateTime __t;
   this.ValidTo.FromNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(out __t);
   sample.ValidTo = __t;
}
        // The enum is copied as is, with no range check in either direction.
        sample.Type = this.Type;
        sample.Place = this.Place.FromNative();
        sample.Description = this.Description.FromNative();
        sample.AlertCode = this.AlertCode.FromNative();
        sample.TournamentNodeId = this.TournamentNodeId.FromNative();
this.Details.FromNative<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(sample.Details, false);

    }

    /// <summary>
    /// The bounds 20, 80, 1000, 16 and 80 match the lengths ToNative passes and the CreateString
    /// sizes in CreateDynamicType, so a change to one of them must be made in all three places.
    /// </summary>
    public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
    {
        this.Source.Initialize(allocatePointers, allocateMemory);
        this.StfTime.Initialize(allocatePointers, allocateMemory);
        this.TimeCode.Initialize(allocatePointers, allocateMemory);
        this.AlertId.Initialize(20, allocateMemory);
        // Type starts as UNDEFINED until ToNative overwrites it.
        this.Type = global::DradeZa.Feed.ServiceContract.AlertTypeKind.UNDEFINED;
        this.Place.Initialize(80, allocateMemory);
        this.Description.Initialize(1000, allocateMemory);
        this.AlertCode.Initialize(16, allocateMemory);
        this.TournamentNodeId.Initialize(80, allocateMemory);
// Details may hold from 0 up to Int32.MaxValue elements, the same upper bound the plugin gives the
// sequence type.
this.Details.Initialize<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
    }

    public void ToNative(global::DradeZa.Feed.ServiceContract.Alert sample, bool keysOnly = false)
    {
        // Each non-optional string is checked for null just before it is written. A null Place,
        // for example, throws after AlertId, the nested structs, both dates and Type are already
        // in the native struct.
        if (sample.AlertId == null)
        {
            throw new System.ArgumentNullException("AlertId", "Non-optional string AlertId cannot be null.");
        }
        this.AlertId.ToNative(sample.AlertId, 20);

        // With keysOnly set, only AlertId is written and the remaining native fields keep whatever
        // they held before.
        if (keysOnly)
        {
            return;
        }
        this.Source.ToNative(sample.Source, keysOnly);
        this.StfTime.ToNative(sample.StfTime, keysOnly);
        this.TimeCode.ToNative(sample.TimeCode, keysOnly);
        this.ValidFrom.ToNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(sample.ValidFrom);
        this.ValidTo.ToNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(sample.ValidTo);
        this.Type = sample.Type;
        if (sample.Place == null)
        {
            throw new System.ArgumentNullException("Place", "Non-optional string Place cannot be null.");
        }
        this.Place.ToNative(sample.Place, 80);
        if (sample.Description == null)
        {
            throw new System.ArgumentNullException("Description", "Non-optional string Description cannot be null.");
        }
        this.Description.ToNative(sample.Description, 1000);
        if (sample.AlertCode == null)
        {
            throw new System.ArgumentNullException("AlertCode", "Non-optional string AlertCode cannot be null.");
        }
        this.AlertCode.ToNative(sample.AlertCode, 16);
        if (sample.TournamentNodeId == null)
        {
            throw new System.ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
        }
        this.TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
this.Details.ToNative<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(sample.Details, false);

    }
}

internal class AlertPlugin : InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Alert, AlertUnmanaged>
{
    /// <summary>
    /// The false argument builds the type through the non-public type factory.
    /// </summary>
    internal AlertPlugin()
        : base("global::DradeZa.Feed.ServiceContract.Alert", true, CreateDynamicType(false))
    {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true)
    {
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

        Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // After each type come the member id and three flags. The fifth argument is true only for
        // AlertId and the sixth only for ValidFrom and ValidTo, matching the keys-only path and
        // the NativeManagedOptional fields of the struct.
        StructMember[] members = new StructMember[] {
            new StructMember("Source", DradeZa.Feed.ServiceContract.BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
            ,new StructMember("StfTime", DradeZa.Feed.ServiceContract.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
            ,new StructMember("TimeCode", DradeZa.Feed.ServiceContract.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
            ,new StructMember("AlertId", factory.CreateString(20), 3, false, true, false)
            ,new StructMember("ValidFrom", DradeZa.Feed.ServiceContract.BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, true)
            ,new StructMember("ValidTo", DradeZa.Feed.ServiceContract.BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, true)
            ,new StructMember("Type", DradeZa.Feed.ServiceContract.AlertTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false)
            ,new StructMember("Place", factory.CreateString(80), 7, false, false, false)
            ,new StructMember("Description", factory.CreateString(1000), 8, false, false, false)
            ,new StructMember("AlertCode", factory.CreateString(16), 9, false, false, false)
            ,new StructMember("TournamentNodeId", factory.CreateString(80), 10, false, false, false)
            ,new StructMember("Details", typeSupportFactory.CreateSequenceWithAccessInfo(factory, DradeZa.Feed.ServiceContract.BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 11, false, false, false)
        };

        // APPENDABLE extensibility, as defined by OMG XTypes, lets later versions of the type add
        // members after the existing ones; the name uses double-colon scoping.
        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<AlertUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.APPENDABLE)
            .WithName("DradeZa::Feed::ServiceContract::Alert").AddMembers(members));
        return type;
    }
}
}
