/*
 * Converts Person samples between managed objects and a native struct for the Renlarex DDS type
 * plugin, and builds the dynamic type that describes that struct. PersonPlugin's constructor calls
 * CreateDynamicType(false) and passes the result, the scoped type name and isKeyed true to
 * InterpretedTypePlugin, which handles samples through PersonUnmanaged. PersonUnmanaged has four
 * per-sample steps: Initialize sets string bounds and an empty sequence, ToNative copies a Person
 * in, FromNative copies it out, and Destroy releases native storage. The string bounds 40, 10 and
 * 1 in Initialize and ToNative equal the CreateString bounds in CreateDynamicType. Both copy
 * directions handle the key PersonId first, so a keysOnly call can stop right after it.
 */
using System;

namespace DradeZa.Feed.ServiceContract.Implementation {
    /// <summary>
    /// Native mirror of Person; PersonId is the only key, and most personal details are optional
    /// members.
    /// </summary>
    public struct PersonUnmanaged
        : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        Person> {

        /// <summary>
        /// Fields are declared in the same order as member indices 0 to 18 in CreateDynamicType,
        /// from Source at 0 to Details at 18, and this struct is passed to
        /// CreateTypeWithAccessInfo&lt;PersonUnmanaged&gt; as the native layout of that type.
        /// </summary>
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString PersonId;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParentPersonId;
        private BaseNameUnmanaged Name;
        private BaseNamesListUnmanaged FormattedName;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Nationality;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString GenderId;
        /// <summary>
        /// Birthdate, Birth and Residence hold reference-type values, BaseDateTime and BasePlace,
        /// in managed optionals. Height, Weight and IsCurrent below hold primitive values in
        /// unmanaged optionals.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeManagedOptional Birthdate;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeManagedOptional Birth;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeUnmanagedOptional Height;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeUnmanagedOptional Weight;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeUnmanagedOptional IsCurrent;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeManagedOptional Residence;
        private BaseNameUnmanaged PassportName;
        private BaseNameUnmanaged LocalName;
        /// <summary>
        /// Handedness is a plain enum field with no native wrapper, so Destroy has nothing to
        /// release for it.
        /// </summary>
        private PersonHandednessKind Handedness;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Details;
        /// <summary>
        /// ParentPersonId is optional and so is released on every call, while the required strings
        /// PersonId, Nationality and GenderId are freed only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            // The optionalsOnly flag is passed down to each nested struct and to every optional
            // and sequence wrapper, so a single call applies to the whole tree.
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            ParentPersonId.Destroy();
            Name.Destroy(optionalsOnly);
            FormattedName.Destroy(optionalsOnly);
            Birthdate.Destroy<BaseDateTime, BaseDateTimeUnmanaged>(optionalsOnly);
            Birth.Destroy<BasePlace, BasePlaceUnmanaged>(optionalsOnly);
            Height.Destroy(optionalsOnly);
            Weight.Destroy(optionalsOnly);
            IsCurrent.Destroy(optionalsOnly);
            Residence.Destroy<BasePlace, BasePlaceUnmanaged>(optionalsOnly);
            PassportName.Destroy(optionalsOnly);
            LocalName.Destroy(optionalsOnly);
            // The Details sequence gets the same flag, so its element contents are released by
            // both kinds of call.
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged> (optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            // These lines run only when optionalsOnly is false, which is the only path that frees
            // the key and the two required non-key strings.
            PersonId.Destroy();
            Nationality.Destroy();
            GenderId.Destroy();
        }
        /// <summary>
        /// A keysOnly read sets only PersonId; all other fields of the sample keep their previous
        /// values.
        /// </summary>
        public void FromNative(Person sample, bool keysOnly = false) {
            // The key is read before the keysOnly check, so even a key-only read replaces
            // sample.PersonId.
            sample.PersonId = PersonId.FromNative();
            if (keysOnly) {
                return;
            }
            // Nested structs are read into the objects the sample already holds, not replaced. The
            // optional members below are instead assigned new values.
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            // ParentPersonId is read as optional, so it may come back null, unlike Nationality and
            // GenderId below.
            sample.ParentPersonId = ParentPersonId.FromNativeOptional();
            Name.FromNative(sample.Name, keysOnly);
            FormattedName.FromNative(sample.FormattedName, keysOnly);
            sample.Nationality = Nationality.FromNative();
            sample.GenderId = GenderId.FromNative();
            // The out value, which may be null, is assigned to the sample directly; the same
            // pattern is used for Birth and Residence.
            Birthdate.FromNative<BaseDateTime, BaseDateTimeUnmanaged>(
                out BaseDateTime birthdate);
            sample.Birthdate = birthdate;
            Birth.FromNative<BasePlace, BasePlaceUnmanaged>(
                out BasePlace birth);
            sample.Birth = birth;
            // Height, Weight and IsCurrent are unmanaged optionals of int, float and bool, so the
            // sample receives an empty value when the native side has none.
            sample.Height = Height.FromNative<int>();
            sample.Weight = Weight.FromNative<float>();
            sample.IsCurrent = IsCurrent.FromNative<bool>();
            Residence.FromNative<BasePlace, BasePlaceUnmanaged>(
                out BasePlace residence);
            sample.Residence = residence;
            PassportName.FromNative(sample.PassportName, keysOnly);
            LocalName.FromNative(sample.LocalName, keysOnly);
            // Handedness is a plain enum copied by value with no conversion.
            sample.Handedness = Handedness;
            // The elements are read into the sample's existing Details list, and passing false
            // reads each element in full rather than just its keys.
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details, false);
        }
        /// <summary>
        /// ParentPersonId is not initialized here because it is optional. GenderId is bounded to a
        /// single character and Nationality to 10, matching the dynamic type.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // Initialize does not set the optional members ParentPersonId, Birthdate, Birth,
            // Height, Weight, IsCurrent and Residence.
            PersonId.Initialize(40, allocateMemory);
            Name.Initialize(allocatePointers, allocateMemory);
            FormattedName.Initialize(allocatePointers, allocateMemory);
            Nationality.Initialize(10, allocateMemory);
            GenderId.Initialize(1, allocateMemory);
            PassportName.Initialize(allocatePointers, allocateMemory);
            LocalName.Initialize(allocatePointers, allocateMemory);
            // Handedness starts as UNDEFINED so an unset enum has a defined value.
            Handedness = PersonHandednessKind.UNDEFINED;
            // The Details sequence starts at length 0 and may grow up to int.MaxValue elements,
            // matching the sequence bound in CreateDynamicType.
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>
                (0, int.MaxValue, allocateMemory);
        }
        /// <summary>
        /// Only PersonId is checked before the keysOnly return, so a keys-only write accepts null
        /// Nationality or GenderId.
        /// </summary>
        public void ToNative(Person sample, bool keysOnly = false) {
            if (sample.PersonId == null) {
                throw new ArgumentNullException(
                    "PersonId",
                    "Non-optional string PersonId cannot be null.") ;
            }
            // PersonId is bounded to 40 characters. For a keysOnly write, this is the only member
            // stored.
            PersonId.ToNative(sample.PersonId, 40);
            if (keysOnly) {
                return;
            }
            // keysOnly is always false at this point because a true value has already returned, so
            // nested structs are written in full.
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // A null ParentPersonId is allowed and is written as an absent optional, bounded to 40
            // characters.
            ParentPersonId.ToNativeOptional(sample.ParentPersonId, 40);
            // Name and FormattedName are written before the Nationality null check. If that check
            // throws, this native struct is left partly updated.
            Name.ToNative(sample.Name, keysOnly);
            FormattedName.ToNative(sample.FormattedName, keysOnly);
            // Nationality and GenderId are required even though they are not keys, and a null
            // throws here after the earlier members are already written.
            if (sample.Nationality == null) {
                throw new ArgumentNullException(
                    "Nationality",
                    "Non-optional string Nationality cannot be null.") ;
            }
            Nationality.ToNative(sample.Nationality, 10);
            if (sample.GenderId == null) {
                throw new ArgumentNullException(
                    "GenderId",
                    "Non-optional string GenderId cannot be null.") ;
            }
            // A GenderId longer than one character exceeds the bound declared for this member.
            GenderId.ToNative(sample.GenderId, 1);
            // The managed optionals Birthdate, Birth and Residence are passed as they are, with no
            // null check, because they are optional members.
            Birthdate.ToNative<BaseDateTime, BaseDateTimeUnmanaged>(
                sample.Birthdate);
            Birth.ToNative<BasePlace, BasePlaceUnmanaged>(
                sample.Birth);
            // The type arguments int, float and bool correspond to the primitive types Int32,
            // Single and Boolean declared for indices 11, 12 and 13.
            Height.ToNative<int>(sample.Height);
            Weight.ToNative<float>(sample.Weight);
            IsCurrent.ToNative<bool>(sample.IsCurrent);
            Residence.ToNative<BasePlace, BasePlaceUnmanaged>(
                sample.Residence);
            PassportName.ToNative(sample.PassportName, keysOnly);
            LocalName.ToNative(sample.LocalName, keysOnly);
            // Handedness is copied by value, the reverse of the plain copy in FromNative.
            Handedness = sample.Handedness;
            // As in FromNative, passing false writes every Details element in full.
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details, false);
        }
    }
    
    /// <summary>
    /// Registers Person with the interpreted plugin, which uses PersonUnmanaged for native
    /// conversion.
    /// </summary>
    internal class PersonPlugin
    : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
    Person,
    PersonUnmanaged> {
        /// <summary>
        /// The dynamic type is built with isPublic false. isKeyed true matches PersonId, the single
        /// member flagged as a key.
        /// </summary>
        internal PersonPlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.Person",
            isKeyed: true,
            type: CreateDynamicType(false)){}
        
        /// <summary>
        /// Builds the type description from the member table. Each nested type comes from its own
        /// support singleton and is requested with the same isPublic value passed in here.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType
        CreateDynamicType(bool isPublic = true) {

            // The type factory depends on isPublic, while the type support factory is the same
            // whatever value isPublic has.
            Renlarex.Types.Dynamic.DynamicTypeFactory functorDynamicTypeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(
                    isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Optional members (last flag true) are indices 4 and 9 to 14; PersonId at index 3 is
            // the only key. Keep indices in sync with the native struct field order.
            Renlarex.Types.Dynamic.StructMember[] members = {
                new Renlarex.Types.Dynamic.StructMember (
                    "Source",
                    BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "StfTime",
                    StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "TimeCode",
                    QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "PersonId",
                    functorDynamicTypeFactory.CreateString((uint)40),
                    3, false, true, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "ParentPersonId",
                    functorDynamicTypeFactory.CreateString((uint)40),
                    4, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "Name",
                    BaseNameSupport.Instance.GetDynamicTypeInternal(isPublic),
                    5, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "FormattedName",
                    BaseNamesListSupport.Instance.GetDynamicTypeInternal(isPublic),
                    6, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "Nationality",
                    functorDynamicTypeFactory.CreateString((uint)10),
                    7, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "GenderId",
                    functorDynamicTypeFactory.CreateString((uint)1),
                    8, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "Birthdate",
                    BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    9, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "Birth",
                    BasePlaceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    10, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "Height",
                    functorDynamicTypeFactory.GetPrimitiveType<System.Int32>(),
                    11, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "Weight",
                    functorDynamicTypeFactory.GetPrimitiveType<System.Single>(),
                    12, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "IsCurrent",
                    functorDynamicTypeFactory.GetPrimitiveType<System.Boolean>(),
                    13, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "Residence",
                    BasePlaceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    14, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "PassportName",
                    BaseNameSupport.Instance.GetDynamicTypeInternal(isPublic),
                    15, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "LocalName",
                    BaseNameSupport.Instance.GetDynamicTypeInternal(isPublic),
                    16, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "Handedness",
                    PersonHandednessKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    17, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "Details",
                    typeSupportFactory.CreateSequenceWithAccessInfo(
                        functorDynamicTypeFactory,
                        BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),
                        int.MaxValue),
                    18, false, false, false)
            };

            // The struct is built as Appendable under its scoped name, and
            // CreateTypeWithAccessInfo links it to the PersonUnmanaged layout.
            Renlarex.Types.Dynamic.DynamicType result =
                typeSupportFactory.CreateTypeWithAccessInfo<
                PersonUnmanaged>(
                    functorDynamicTypeFactory.
                    BuildStruct().
                    WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).
                    WithName("DradeZa::Feed::ServiceContract::Person").
                    AddMembers(members));
            return result;
        }
    }
    
}
