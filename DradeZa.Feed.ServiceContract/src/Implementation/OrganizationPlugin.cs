/*
 * Maps the Organization topic between its managed form and a native struct layout for the Renlarex
 * DDS runtime, and describes that layout as an appendable dynamic type. OrganizationUnmanaged
 * holds one native field per member: ToNative fills it from a managed sample, FromNative copies it
 * back, Initialize prepares the required members and Destroy releases native memory.
 * OrganizationPlugin hands CreateDynamicType's result and both struct types to the interpreted
 * plugin base. OrganizationId is the only key, and both copy directions handle it first so
 * key-only conversions can stop early.
 */
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using System;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{

    /// <summary>
    /// Field order follows the member indices 0 to 11 given in CreateDynamicType, and the string
    /// bounds used in ToNative are the same numbers as the bounds declared there.
    /// </summary>
    public struct OrganizationUnmanaged : INativeTopicType<Organization>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString OrganizationId;
        private OrganizationTypeKind Type;
        private BaseFormattedNameUnmanaged Name;
        private NativeString Continent;
        /// <summary>
        /// IsHistoric is optional in the type description, so it is held in an optional wrapper
        /// rather than as a plain bool.
        /// </summary>
        private NativeUnmanagedOptional IsHistoric;
        private NativeString CountryId;
        private NativeString City;
        private NativeString RegionLeague;
        private NativeSeq Biographies;

        /// <summary>
        /// Destroy the unmanaged, native memory types used by fields in this
        /// structure. This method must be invoked explicitly because .NET has
        /// no explicit destructors.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Name.Destroy(optionalsOnly);
            // Continent, CountryId, City and RegionLeague are optional members, so their storage
            // is released in both modes.
            Continent.Destroy();
            IsHistoric.Destroy(optionalsOnly);
            CountryId.Destroy();
            City.Destroy();
            RegionLeague.Destroy();
            Biographies.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            // With optionalsOnly set, the method stops here and the key string OrganizationId
            // keeps its memory; only a full destroy frees it.
            if (optionalsOnly)
            {
                return;
            }
            OrganizationId.Destroy();
        }

        public void FromNative(Organization sample, bool keysOnly = false)
        {
            // The key is read first so that a key-only read fills OrganizationId and leaves every
            // other member of sample untouched.
            sample.OrganizationId = OrganizationId.FromNative();
            if (keysOnly)
            {
                return;
            }

            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Type = Type;
            Name.FromNative(sample.Name, keysOnly);
            sample.Continent = Continent.FromNativeOptional();
            // IsHistoric is unwrapped as a bool from its optional wrapper, while the optional
            // strings around it come back through FromNativeOptional.
            sample.IsHistoric = IsHistoric.FromNative<bool>();
            sample.CountryId = CountryId.FromNativeOptional();
            sample.City = City.FromNativeOptional();
            sample.RegionLeague = RegionLeague.FromNativeOptional();
            // The sequence is always copied in full: false is passed for its key-only flag
            // whatever keysOnly was.
            Biographies.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Biographies, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // Only members that are not optional are prepared here: OrganizationId gets a bound of
            // 40, Type starts at UNDEFINED, and Biographies starts with length 0 and maximum
            // Int32.MaxValue. The optional strings and IsHistoric are not touched.
            OrganizationId.Initialize(40, allocateMemory);
            Type = OrganizationTypeKind.UNDEFINED;
            Name.Initialize(allocatePointers, allocateMemory);
            Biographies.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        public void ToNative(Organization sample, bool keysOnly = false)
        {
            // A null key is rejected before anything is written, so a failed call leaves this
            // struct unchanged.
            if (sample.OrganizationId == null)
            {
                throw new ArgumentNullException("OrganizationId", "Non-optional string OrganizationId cannot be null.");
            }

            // The key is written before the keysOnly check, so a key-only conversion fills only
            // OrganizationId.
            OrganizationId.ToNative(sample.OrganizationId, 40);
            if (keysOnly)
            {
                return;
            }

            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Type = sample.Type;
            Name.ToNative(sample.Name, keysOnly);
            // Each optional string is passed the same bound declared for it in CreateDynamicType,
            // for example 20 for Continent and 10 for CountryId.
            Continent.ToNativeOptional(sample.Continent, 20);
            IsHistoric.ToNative<bool>(sample.IsHistoric);
            CountryId.ToNativeOptional(sample.CountryId, 10);
            City.ToNativeOptional(sample.City, 40);
            RegionLeague.ToNativeOptional(sample.RegionLeague, 40);
            Biographies.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Biographies, false);
        }
    }

    internal class OrganizationPlugin : InterpretedTypePlugin<Organization, OrganizationUnmanaged>
    {
        internal OrganizationPlugin() : base("global::DradeZa.Feed.ServiceContract.Organization", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember structMember_Source = new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_StfTime = new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_TimeCode = new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            // OrganizationId is the single key member, and its 40-character bound matches what
            // Initialize and ToNative use.
            StructMember structMember_OrganizationId = new StructMember("OrganizationId", factory.CreateString(40), 3, /* isPointer = */ false, /* isKey = */ true, /* isOptional = */ false);
            StructMember structMember_Type = new StructMember("Type", OrganizationTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 4, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_Name = new StructMember("Name", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 5, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            // Members 6 to 10 are flagged optional, which is why ToNative and FromNative use the
            // optional conversions for them.
            StructMember structMember_Continent = new StructMember("Continent", factory.CreateString(20), 6, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            StructMember structMember_IsHistoric = new StructMember("IsHistoric", factory.GetPrimitiveType<bool>(), 7, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            StructMember structMember_CountryId = new StructMember("CountryId", factory.CreateString(10), 8, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            StructMember structMember_City = new StructMember("City", factory.CreateString(40), 9, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            StructMember structMember_RegionLeague = new StructMember("RegionLeague", factory.CreateString(40), 10, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            // A bound of Int32.MaxValue leaves the Biographies sequence with no practical length
            // limit, matching the maximum given in Initialize.
            StructMember structMember_Biographies = new StructMember("Biographies", support.CreateSequenceWithAccessInfo(factory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 11, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            DynamicType dynamicType_Organization = support.CreateTypeWithAccessInfo<OrganizationUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::Organization").AddMembers(new[] { structMember_Source,structMember_StfTime,structMember_TimeCode,structMember_OrganizationId,structMember_Type,structMember_Name,structMember_Continent,structMember_IsHistoric,structMember_CountryId,structMember_City,structMember_RegionLeague,structMember_Biographies, }));
            return dynamicType_Organization;
        }
    }
}
