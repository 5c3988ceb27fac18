/*
 * Converts AnimalSpecification samples between their managed object form and a native struct, and
 * builds the dynamic type that describes that struct. Three members, SpecieId, CategoryId and
 * CodeId, have a true fifth StructMember argument and are the ones copied when keysOnly is set.
 * ToNative and FromNative handle them first and return early on keys-only calls. Initialize sets
 * string bounds that match ToNative and the plugin's CreateString sizes, and Destroy releases the
 * nested members and strings.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin.Sequence;

namespace DradeZa.Feed.ServiceContract.Implementation
{
public struct AnimalSpecificationUnmanaged : INativeTopicType<global::DradeZa.Feed.ServiceContract.AnimalSpecification>
{
    private BaseSourceUnmanaged Source;
    private StfTimeUnmanaged StfTime;
    private QuamemexTimeCodeUnmanaged TimeCode;
    private global::DradeZa.Feed.ServiceContract.AnimalSpecieKind SpecieId;
    private NativeString CategoryId;
    private NativeString CodeId;
    private NativeString Description;

    /// <summary>
    /// CategoryId, CodeId and Description are destroyed only on a full destroy, while the nested
    /// structs receive optionalsOnly and handle it themselves. SpecieId is a plain enum and owns
    /// nothing to release.
    /// </summary>
    public void Destroy(bool optionalsOnly)
    {
        this.Source.Destroy(optionalsOnly);
        this.StfTime.Destroy(optionalsOnly);
        this.TimeCode.Destroy(optionalsOnly);
        if (optionalsOnly)
        {
            return;
        }

        this.CategoryId.Destroy();
        this.CodeId.Destroy();
        this.Description.Destroy();

    }

    public void FromNative(global::DradeZa.Feed.ServiceContract.AnimalSpecification sample, bool keysOnly = false)
    {
        // SpecieId, CategoryId and CodeId are read before the keysOnly check because all three
        // have a true fifth argument in CreateDynamicType. Description does not, so a keys-only
        // read leaves it untouched.
        sample.SpecieId = this.SpecieId;
        sample.CategoryId = this.CategoryId.FromNative();
        sample.CodeId = this.CodeId.FromNative();

        if (keysOnly)
        {
            return;
        }
        // Nested members are written into the objects sample already holds, not assigned.
        this.Source.FromNative(sample.Source, keysOnly);
        this.StfTime.FromNative(sample.StfTime, keysOnly);
        this.TimeCode.FromNative(sample.TimeCode, keysOnly);
        sample.Description = this.Description.FromNative();

    }

    public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
    {
        this.Source.Initialize(allocatePointers, allocateMemory);
        this.StfTime.Initialize(allocatePointers, allocateMemory);
        this.TimeCode.Initialize(allocatePointers, allocateMemory);
        this.SpecieId = global::DradeZa.Feed.ServiceContract.AnimalSpecieKind.UNDEFINED;
        // Both ids are bounded at 20 and Description at 80, the same limits ToNative passes and
        // CreateDynamicType gives CreateString.
        this.CategoryId.Initialize(20, allocateMemory);
        this.CodeId.Initialize(20, allocateMemory);
        this.Description.Initialize(80, allocateMemory);
    }

    public void ToNative(global::DradeZa.Feed.ServiceContract.AnimalSpecification sample, bool keysOnly = false)
    {
        // Key members are written before the keysOnly return. A null CategoryId throws after
        // SpecieId is already stored, and a null CodeId throws after both SpecieId and CategoryId.
        this.SpecieId = sample.SpecieId;
        if (sample.CategoryId == null)
        {
            throw new System.ArgumentNullException("CategoryId", "Non-optional string CategoryId cannot be null.");
        }
        this.CategoryId.ToNative(sample.CategoryId, 20);
        if (sample.CodeId == null)
        {
            throw new System.ArgumentNullException("CodeId", "Non-optional string CodeId cannot be null.");
        }
        this.CodeId.ToNative(sample.CodeId, 20);

        if (keysOnly)
        {
            return;
        }
        this.Source.ToNative(sample.Source, keysOnly);
        this.StfTime.ToNative(sample.StfTime, keysOnly);
        this.TimeCode.ToNative(sample.TimeCode, keysOnly);
        // Description is checked last, so a null here throws after every key and nested member has
        // already been written.
        if (sample.Description == null)
        {
            throw new System.ArgumentNullException("Description", "Non-optional string Description cannot be null.");
        }
        this.Description.ToNative(sample.Description, 80);

    }
}

internal class AnimalSpecificationPlugin : InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.AnimalSpecification, AnimalSpecificationUnmanaged>
{
    /// <summary>
    /// Passes the base plugin the qualified managed name and a type built with the non-public
    /// factory.
    /// </summary>
    internal AnimalSpecificationPlugin()
        : base("global::DradeZa.Feed.ServiceContract.AnimalSpecification", true, CreateDynamicType(false))
    {
    }

    public static DynamicType CreateDynamicType(bool isPublic = true)
    {
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

        Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // Member ids 0 to 6 follow the field order of AnimalSpecificationUnmanaged. No member sets
        // the sixth argument, which matches a struct with no NativeManagedOptional fields.
        StructMember[] members = new StructMember[] {
            new StructMember("Source", DradeZa.Feed.ServiceContract.BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
            ,new StructMember("StfTime", DradeZa.Feed.ServiceContract.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
            ,new StructMember("TimeCode", DradeZa.Feed.ServiceContract.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
            ,new StructMember("SpecieId", DradeZa.Feed.ServiceContract.AnimalSpecieKindSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, true, false)
            ,new StructMember("CategoryId", factory.CreateString(20), 4, false, true, false)
            ,new StructMember("CodeId", factory.CreateString(20), 5, false, true, false)
            ,new StructMember("Description", factory.CreateString(80), 6, false, false, false)
        };

        // As with Alert, the struct is appendable and named with double-colon scoping.
        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<AnimalSpecificationUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.APPENDABLE)
            .WithName("DradeZa::Feed::ServiceContract::AnimalSpecification").AddMembers(members));
        return type;
    }
}
}
