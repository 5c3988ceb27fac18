/*
 * Converts Animal samples to and from a fixed native layout and registers that layout with the
 * middleware as an appendable struct type. ToNative copies a managed sample into AnimalUnmanaged,
 * and FromNative copies it back. Both handle AnimalId first, so a keysOnly call stops right after
 * the key. Initialize sets up storage before use, and Destroy releases either the optional and
 * nested parts or everything. String bounds and member order in the struct must agree with
 * CreateDynamicType, which AnimalPlugin's constructor calls with isPublic false.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin.Sequence;

namespace DradeZa.Feed.ServiceContract.Implementation
{
/// <summary>
/// Native mirror of Animal. AnimalId, bounded to 40, is the only key; ColorCode, GenderCode,
/// BreedCode, BirthDate and Birth are optional.
/// </summary>
public struct AnimalUnmanaged : INativeTopicType<global::DradeZa.Feed.ServiceContract.Animal>
{
    private BaseSourceUnmanaged Source;
    private StfTimeUnmanaged StfTime;
    private QuamemexTimeCodeUnmanaged TimeCode;
    /// <summary>
    /// AnimalId is the key and the only string that Initialize gives a fixed capacity, 40
    /// characters.
    /// </summary>
    private NativeString AnimalId;
    private BaseFormattedNameUnmanaged Name;
    private BaseNamesListUnmanaged FormattedNames;
    private global::DradeZa.Feed.ServiceContract.AnimalSpecieKind Specie;
    /// <summary>
    /// Initialize leaves these three optional strings untouched; they get content only through
    /// ToNativeOptional.
    /// </summary>
    private NativeString ColorCode;
    private NativeString GenderCode;
    private NativeString BreedCode;
    /// <summary>
    /// Both optionals go through NativeManagedOptional, and each call names the managed and native
    /// types held inside.
    /// </summary>
    private NativeManagedOptional BirthDate;
    private NativeManagedOptional Birth;
    /// <summary>
    /// Details holds a sequence of BaseExtension values, started empty by Initialize.
    /// </summary>
    private NativeSeq Details;

    /// <summary>
    /// The optional strings ColorCode, GenderCode and BreedCode are freed even when optionalsOnly
    /// is true; only the key string AnimalId waits for a full destroy.
    /// </summary>
    public void Destroy(bool optionalsOnly)
    {
        // Nested members get the same flag, so each one decides for itself what a partial destroy
        // releases.
        this.Source.Destroy(optionalsOnly);
        this.StfTime.Destroy(optionalsOnly);
        this.TimeCode.Destroy(optionalsOnly);
        this.Name.Destroy(optionalsOnly);
        this.FormattedNames.Destroy(optionalsOnly);
        this.ColorCode.Destroy();
        this.GenderCode.Destroy();
        this.BreedCode.Destroy();
this.BirthDate.Destroy<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(optionalsOnly);
this.Birth.Destroy<global::DradeZa.Feed.ServiceContract.BasePlace, global::DradeZa.Feed.ServiceContract.Implementation.BasePlaceUnmanaged>(optionalsOnly);
this.Details.Destroy<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(optionalsOnly);
        // Returning here keeps AnimalId allocated after a partial destroy, so the struct still
        // holds its key.
        if (optionalsOnly)
        {
            return;
        }
        this.AnimalId.Destroy();
    }

    /// <summary>
    /// Reads AnimalId first so key-only reads return just the identity.
    /// </summary>
    public void FromNative(global::DradeZa.Feed.ServiceContract.Animal sample, bool keysOnly = false)
    {
        sample.AnimalId = this.AnimalId.FromNative();

        if (keysOnly)
        {
            return;
        }
        // Nested members are filled through the objects the sample already holds; none of them is
        // reassigned here.
        this.Source.FromNative(sample.Source, keysOnly);
        this.StfTime.FromNative(sample.StfTime, keysOnly);
        this.TimeCode.FromNative(sample.TimeCode, keysOnly);
        this.Name.FromNative(sample.Name, keysOnly);
        this.FormattedNames.FromNative(sample.FormattedNames, keysOnly);
        // Specie is an enum and is copied as is, with no conversion.
        sample.Specie = this.Specie;
        // Optional strings are read with FromNativeOptional, so an absent value stays
        // distinguishable from an empty string.
        sample.ColorCode = this.ColorCode.FromNativeOptional();
        sample.GenderCode = this.GenderCode.FromNativeOptional();
        sample.BreedCode = this.BreedCode.FromNativeOptional();
{
   // The wrapper's result goes through a local out variable, and the assignment below always
   // replaces the sample's previous BirthDate, absent values included.
   global::DradeZa.Feed.ServiceContract.BaseDateTime __t;
   this.BirthDate.FromNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(out __t);
   sample.BirthDate = __t;
}
{
   // Birth follows the same pattern as BirthDate, holding a BasePlace through BasePlaceUnmanaged.
   global::DradeZa.Feed.ServiceContract.BasePlace __t;
   this.Birth.FromNative<global::DradeZa.Feed.ServiceContract.BasePlace, global::DradeZa.Feed.ServiceContract.Implementation.BasePlaceUnmanaged>(out __t);
   sample.Birth = __t;
}
// The literal false matches keysOnly at this point, because the key-only case has already
// returned.
this.Details.FromNative<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(sample.Details, false);

    }

    /// <summary>
    /// The optional strings and members get no storage here; ToNativeOptional and the optional
    /// wrappers provide it when a value is written.
    /// </summary>
    public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
    {
        this.Source.Initialize(allocatePointers, allocateMemory);
        this.StfTime.Initialize(allocatePointers, allocateMemory);
        this.TimeCode.Initialize(allocatePointers, allocateMemory);
        // The capacity of 40 must equal the bound passed in ToNative and CreateString(40) in
        // CreateDynamicType.
        this.AnimalId.Initialize(40, allocateMemory);
        this.Name.Initialize(allocatePointers, allocateMemory);
        this.FormattedNames.Initialize(allocatePointers, allocateMemory);
        // Specie stays UNDEFINED until ToNative copies the sample's value over it.
        this.Specie = global::DradeZa.Feed.ServiceContract.AnimalSpecieKind.UNDEFINED;
// Details starts with length 0 and a maximum of Int32.MaxValue, matching the sequence bound in the
// type description.
this.Details.Initialize<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
    }

    /// <summary>
    /// Only AnimalId is checked for null; the optional strings accept null and are sent as absent.
    /// </summary>
    public void ToNative(global::DradeZa.Feed.ServiceContract.Animal sample, bool keysOnly = false)
    {
        // This check comes before the keysOnly return, so even a key-only write rejects a null
        // AnimalId.
        if (sample.AnimalId == null)
        {
            throw new System.ArgumentNullException("AnimalId", "Non-optional string AnimalId cannot be null.");
        }
        this.AnimalId.ToNative(sample.AnimalId, 40);

        if (keysOnly)
        {
            return;
        }
        // Nested members receive keysOnly, which is always false here since key-only writes
        // returned above.
        this.Source.ToNative(sample.Source, keysOnly);
        this.StfTime.ToNative(sample.StfTime, keysOnly);
        this.TimeCode.ToNative(sample.TimeCode, keysOnly);
        this.Name.ToNative(sample.Name, keysOnly);
        this.FormattedNames.ToNative(sample.FormattedNames, keysOnly);
        // Specie is written by plain assignment, with no range check on the enum value.
        this.Specie = sample.Specie;
        // All three optional codes are bounded to 20, matching CreateString(20) in the type
        // description.
        this.ColorCode.ToNativeOptional(sample.ColorCode, 20);
        this.GenderCode.ToNativeOptional(sample.GenderCode, 20);
        this.BreedCode.ToNativeOptional(sample.BreedCode, 20);
        // The optional wrappers take the sample values directly, with no null check of their own
        // in this method.
        this.BirthDate.ToNative<global::DradeZa.Feed.ServiceContract.BaseDateTime, global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimeUnmanaged>(sample.BirthDate);
        this.Birth.ToNative<global::DradeZa.Feed.ServiceContract.BasePlace, global::DradeZa.Feed.ServiceContract.Implementation.BasePlaceUnmanaged>(sample.Birth);
// Details is the last member written, which matches its last position, id 12, in the type
// description.
this.Details.ToNative<global::DradeZa.Feed.ServiceContract.BaseExtension, global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionUnmanaged>(sample.Details, false);

    }
}

/// <summary>
/// Registers Animal with the middleware using AnimalUnmanaged and the description below.
/// </summary>
internal class AnimalPlugin : InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Animal, AnimalUnmanaged>
{
    /// <summary>
    /// The base gets the type name, the value true, and a description built with isPublic false.
    /// </summary>
    internal AnimalPlugin()
        : base("global::DradeZa.Feed.ServiceContract.Animal", true, CreateDynamicType(false))
    {
    }

    /// <summary>
    /// isPublic is passed to GetTypeFactory and to every nested GetDynamicTypeInternal call, so one
    /// description uses one factory throughout.
    /// </summary>
    public static DynamicType CreateDynamicType(bool isPublic = true)
    {
        // The factory creates the bounded strings. The sequence for Details comes from
        // typeSupportFactory with the bound Int32.MaxValue.
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

        Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // Member ids 0 to 12 follow field order; AnimalId is the key and members 7 to 11 are
        // optional. New members must go at the end because the type is APPENDABLE.
        StructMember[] members = new StructMember[] {
            new StructMember("Source", DradeZa.Feed.ServiceContract.BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
            ,new StructMember("StfTime", DradeZa.Feed.ServiceContract.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
            ,new StructMember("TimeCode", DradeZa.Feed.ServiceContract.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
            ,new StructMember("AnimalId", factory.CreateString(40), 3, false, true, false)
            ,new StructMember("Name", DradeZa.Feed.ServiceContract.BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false)
            ,new StructMember("FormattedNames", DradeZa.Feed.ServiceContract.BaseNamesListSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false)
            ,new StructMember("Specie", DradeZa.Feed.ServiceContract.AnimalSpecieKindSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false)
            ,new StructMember("ColorCode", factory.CreateString(20), 7, false, false, true)
            ,new StructMember("GenderCode", factory.CreateString(20), 8, false, false, true)
            ,new StructMember("BreedCode", factory.CreateString(20), 9, false, false, true)
            ,new StructMember("BirthDate", DradeZa.Feed.ServiceContract.BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 10, false, false, true)
            ,new StructMember("Birth", DradeZa.Feed.ServiceContract.BasePlaceSupport.Instance.GetDynamicTypeInternal(isPublic), 11, false, false, true)
            ,new StructMember("Details", typeSupportFactory.CreateSequenceWithAccessInfo(factory, DradeZa.Feed.ServiceContract.BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 12, false, false, false)
        };

        // CreateTypeWithAccessInfo pairs the description with AnimalUnmanaged, whose fields are
        // declared in the same order as member ids 0 to 12.
        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<AnimalUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.APPENDABLE)
            .WithName("DradeZa::Feed::ServiceContract::Animal").AddMembers(members));
        return type;
    }
}
}
