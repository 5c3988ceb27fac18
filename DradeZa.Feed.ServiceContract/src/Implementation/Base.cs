/*
 * Converts several feed sample types between managed objects and unmanaged layouts for the
 * Renlarex DDS native interface, and describes those same types as DynamicType structures. The
 * unmanaged structs move values in and out of native strings, sequences and nested unmanaged
 * structs through Initialize, ToNative, FromNative and Destroy. The plugin classes build a
 * matching description of members, ids, string bounds, key flags and optional flags, and hand it
 * to InterpretedTypePlugin along with the type's qualified managed name. String bounds used by the
 * unmanaged code repeat the lengths given to factory.CreateString in the matching description, so
 * the two sides stay in step only if both are edited together. Where a type has key members, they
 * are marshalled first so a keysOnly call can stop right after them.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Plugin for a struct of seven bounded strings, with Code as its only key member and Leader as
    /// its only optional member.
    /// </summary>
    internal class BaseIntermediateSpecificationsPlugin
        : InterpretedTypePlugin<BaseIntermediateSpecifications,
        BaseIntermediateSpecificationsUnmanaged>
    {
        /// <summary>
        /// Passes true as the second base argument, as do the other plugins here whose description
        /// marks a key member (the fifth StructMember argument). The description is built with
        /// isPublic set to false.
        /// </summary>
        internal BaseIntermediateSpecificationsPlugin()
            : base(
                "global::" + typeof(BaseIntermediateSpecifications).FullName,
                true,
                CreateDynamicType(false))
        { }

        /// <summary>
        /// Gets the type factory selected by isPublic, lists the members, wraps them in an
        /// appendable struct with the IDL-style scoped name, and binds the result to the unmanaged
        /// layout through CreateTypeWithAccessInfo.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The arguments are the name, the member type, a sequential id, and three flags. In
            // this file the fifth argument is true only for members the unmanaged code treats as
            // keys, and the sixth only for strings it marshals with the Optional calls. All bounds
            // here are 10 except Leader, which is 40.
            var optionalMemberList = new StructMember[]
            {
                new StructMember("Code", factory.CreateString(10), 0, false, true, false),
                new StructMember("Current", factory.CreateString(10), 1, false, false, false),
                new StructMember("Total", factory.CreateString(10), 2, false, false, false),
                new StructMember("ToGo", factory.CreateString(10), 3, false, false, false),
                new StructMember("Last", factory.CreateString(10), 4, false, false, false),
                new StructMember("Average", factory.CreateString(10), 5, false, false, false),
                new StructMember("Leader", factory.CreateString(40), 6, false, false, true)
            };

            // Under OMG XTypes, Appendable extensibility lets a later definition add members only
            // at the end. The generic argument ties this description to the unmanaged struct that
            // holds the native values.
            var type = typeSupportFactory.CreateTypeWithAccessInfo<BaseIntermediateSpecificationsUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseIntermediateSpecifications")
                .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form of a list of names: three nested formatted-name structs and one sequence of
    /// additional name titles. It holds no strings of its own, so every operation is handed down to
    /// those members.
    /// </summary>
    public struct BaseItemNamesListUnmanaged : INativeTopicType<BaseItemNamesList>
    {

        #region Members

        /// <summary>
        /// The fields are declared in the same order as the member ids in BaseItemNamesListPlugin.
        /// </summary>
        private BaseFormattedNameUnmanaged PrintName;
        private BaseFormattedNameUnmanaged TVName;
        private BaseFormattedNameUnmanaged SCBName;
        private NativeSeq AdditionalNames;
        #endregion

        /// <summary>
        /// Has no string fields of its own, so there is no early return. The optionalsOnly flag is
        /// passed on, and each member applies it to its own parts.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            PrintName.Destroy(optionalsOnly);
            TVName.Destroy(optionalsOnly);
            SCBName.Destroy(optionalsOnly);
            // The generic arguments name the element's managed and unmanaged types, so the
            // sequence can destroy each element the same way.
            AdditionalNames.Destroy<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(optionalsOnly);
        }

        /// <summary>
        /// The type declares no key members, so keysOnly is not consulted and every member is
        /// converted. Each nested struct is given the sample's own sub-object rather than assigning
        /// a new one.
        /// </summary>
        public void FromNative(BaseItemNamesList sample, bool keysOnly = false)
        {

            PrintName.FromNative(sample.PrintName);
            TVName.FromNative(sample.TVName);
            SCBName.FromNative(sample.SCBName);
            AdditionalNames.FromNative<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(
                sample.AdditionalNames);
        }

        /// <summary>
        /// Nested structs receive both allocation flags unchanged.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            PrintName.Initialize(allocatePointers, allocateMemory);
            TVName.Initialize(allocatePointers, allocateMemory);
            SCBName.Initialize(allocatePointers, allocateMemory);
            // The sequence starts with 0 and is given int.MaxValue, which is the same bound the
            // plugin declares for this sequence.
            AdditionalNames.Initialize<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(0, int.MaxValue,
                allocateMemory);
        }

        /// <summary>
        /// There are no null checks at this level. Any checks on the sub-objects happen inside the
        /// nested ToNative calls.
        /// </summary>
        public void ToNative(BaseItemNamesList sample, bool keysOnly = false)
        {

            PrintName.ToNative(sample.PrintName);
            TVName.ToNative(sample.TVName);
            SCBName.ToNative(sample.SCBName);
            AdditionalNames.ToNative<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(sample.AdditionalNames);
        }
    }


    /// <summary>
    /// Second base argument is false because none of this type's members is declared as a key.
    /// </summary>
    internal class BaseItemNamesListPlugin
        : InterpretedTypePlugin<BaseItemNamesList,
        BaseItemNamesListUnmanaged>
    {
        internal BaseItemNamesListPlugin()
            : base(
                "global::" + typeof(BaseItemNamesList).FullName,
                false,
                CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Nested member types come from each support singleton's GetDynamicTypeInternal with
            // the same isPublic flag, so the whole description is built from one factory choice.
            // AdditionalNames is a sequence bounded by int.MaxValue.
            var optionalMemberList = new StructMember[]
            {
                new StructMember("PrintName", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 0,
                    false, false, false),
                new StructMember("TVName", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false,
                    false, false),
                new StructMember("SCBName", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 2,
                    false, false, false),
                new StructMember("AdditionalNames",
                    typeSupportFactory.CreateSequenceWithAccessInfo(factory,
                        BaseAdditionalNameTitleSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue), 3, false,
                    false, false)
            };

            var type = typeSupportFactory.CreateTypeWithAccessInfo<BaseItemNamesListUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseItemNamesList")
                .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form of a judge entry. Position and Code are key strings, Value is a required
    /// string, IsDiscarded is stored as a byte, and Details is a sequence of extensions. All three
    /// strings are bounded to 10.
    /// </summary>
    public struct BaseJudgeUnmanaged : INativeTopicType<BaseJudge>
    {

        #region Members

        private NativeString Position;
        private NativeString Code;
        private NativeString Value;
        /// <summary>
        /// Holds the bool as 0 or 1, written through Convert.ToByte and read back through
        /// Convert.ToBoolean.
        /// </summary>
        private byte IsDiscarded;
        private NativeSeq Details;
        #endregion

        /// <summary>
        /// The Details sequence always receives the flag. The three strings are required members,
        /// so they are freed only on a full destroy (optionalsOnly false).
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            Position.Destroy();
            Code.Destroy();
            Value.Destroy();
        }

        /// <summary>
        /// Key strings are read first. With keysOnly set, the method returns and leaves Value,
        /// IsDiscarded and Details on the sample unchanged.
        /// </summary>
        public void FromNative(BaseJudge sample, bool keysOnly = false)
        {

            sample.Position = Position.FromNative();
            sample.Code = Code.FromNative();

            if (keysOnly)
            {
                return;
            }

            sample.Value = Value.FromNative();
            // Any nonzero byte reads as true. For example, 1 gives true and 0 gives false.
            sample.IsDiscarded = Convert.ToBoolean(IsDiscarded);
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details);
        }

        /// <summary>
        /// Bounds of 10 match factory.CreateString(10) in BaseJudgePlugin. IsDiscarded starts at 0,
        /// which reads back as false.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            Position.Initialize(10, allocateMemory);
            Code.Initialize(10, allocateMemory);
            Value.Initialize(10, allocateMemory);
            IsDiscarded = 0;
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        /// <summary>
        /// Checks each required string just before writing it. Because Position is written before
        /// Code is checked, a null Code throws ArgumentNullException after Position has already
        /// been stored.
        /// </summary>
        public void ToNative(BaseJudge sample, bool keysOnly = false)
        {

            if (sample.Position == null)
            {
                throw new ArgumentNullException(nameof(sample.Position),
                    "Non-optional string " + "Position" + " cannot be null.");
            }

            Position.ToNative(sample.Position, 10);

            if (sample.Code == null)
            {
                throw new ArgumentNullException(nameof(sample.Code), "Non-optional string " + "Code" + " cannot be null.");
            }

            Code.ToNative(sample.Code, 10);

            // With keysOnly set, only Position and Code reach native memory, matching the two
            // members declared as keys.
            if (keysOnly)
            {
                return;
            }

            if (sample.Value == null)
            {
                throw new ArgumentNullException(nameof(sample.Value),
                    "Non-optional string " + "Value" + " cannot be null.");
            }

            Value.ToNative(sample.Value, 10);
            // Convert.ToByte turns true into 1 and false into 0.
            IsDiscarded = Convert.ToByte(sample.IsDiscarded);
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details);
        }
    }


    /// <summary>
    /// Second base argument is true, in step with Position and Code being declared as keys below.
    /// </summary>
    internal class BaseJudgePlugin
        : InterpretedTypePlugin<BaseJudge,
        BaseJudgeUnmanaged>
    {
        internal BaseJudgePlugin()
            : base(
                "global::" + typeof(BaseJudge).FullName,
                true,
                CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids 0 to 4 follow the field order of BaseJudgeUnmanaged. The fifth argument is true
            // only for the two key strings, and no member is optional.
            var optionalMemberList = new StructMember[]
            {
                new StructMember("Position", factory.CreateString(10), 0, false, true, false),
                new StructMember("Code", factory.CreateString(10), 1, false, true, false),
                new StructMember("Value", factory.CreateString(10), 2, false, false, false),
                new StructMember("IsDiscarded", factory.GetPrimitiveType<bool>(), 3, false, false, false),
                new StructMember("Details",
                    typeSupportFactory.CreateSequenceWithAccessInfo(factory,
                        BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue), 4, false, false,
                    false)
            };

            var type = typeSupportFactory.CreateTypeWithAccessInfo<BaseJudgeUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseJudge")
                .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form of a light: Color is a key string bounded to 20, Counter is an optional
    /// string bounded to 5, and IsOn is a bool stored as a byte.
    /// </summary>
    public struct BaseLightUnmanaged : INativeTopicType<BaseLight>
    {

        #region Members

        private NativeString Color;
        private NativeString Counter;
        private byte IsOn;
        #endregion

        /// <summary>
        /// Counter is optional, so it is freed on every call. Color is required, so it is freed
        /// only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            Counter.Destroy();

            if (optionalsOnly)
            {
                return;
            }

            Color.Destroy();
        }

        /// <summary>
        /// Color is the key and is read first. With keysOnly set, Counter and IsOn on the sample
        /// stay as they were.
        /// </summary>
        public void FromNative(BaseLight sample, bool keysOnly = false)
        {

            sample.Color = Color.FromNative();

            if (keysOnly)
            {
                return;
            }

            // Reads Counter through the optional path, matching its optional flag in
            // BaseLightPlugin.
            sample.Counter = Counter.FromNativeOptional();
            sample.IsOn = Convert.ToBoolean(IsOn);
        }

        /// <summary>
        /// Only the required Color string is initialized, with bound 20. The optional Counter is
        /// left to ToNativeOptional.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            Color.Initialize(20, allocateMemory);
            IsOn = 0;
        }

        /// <summary>
        /// A null Color throws before anything is written. With keysOnly set, only Color is
        /// written.
        /// </summary>
        public void ToNative(BaseLight sample, bool keysOnly = false)
        {

            if (sample.Color == null)
            {
                throw new ArgumentNullException(nameof(sample.Color),
                    "Non-optional string " + "Color" + " cannot be null.");
            }

            Color.ToNative(sample.Color, 20);

            if (keysOnly)
            {
                return;
            }

            // Counter has no null check because it goes through ToNativeOptional with its bound of
            // 5.
            Counter.ToNativeOptional(sample.Counter, 5);
            IsOn = Convert.ToByte(sample.IsOn);
        }
    }


    internal class BaseLightPlugin
        : InterpretedTypePlugin<BaseLight,
        BaseLightUnmanaged>
    {
        internal BaseLightPlugin()
            : base(
                "global::" + typeof(BaseLight).FullName,
                true,
                CreateDynamicType(false))
        { }

        /// <summary>
        /// Color (bound 20) is the only member marked as a key, and Counter (bound 5) is the only
        /// optional one. The bounds match those used in BaseLightUnmanaged.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var optionalMemberList = new StructMember[]
            {
                new StructMember("Color", factory.CreateString(20), 0, false, true, false),
                new StructMember("Counter", factory.CreateString(5), 1, false, false, true),
                new StructMember("IsOn", factory.GetPrimitiveType<bool>(), 2, false, false, false)
            };

            var type = typeSupportFactory.CreateTypeWithAccessInfo<BaseLightUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseLight")
                .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form of a location: X and Y are required strings bounded to 10, Z is optional with
    /// bound 10, and Description is optional with bound 20.
    /// </summary>
    public struct BaseLocationUnmanaged : INativeTopicType<BaseLocation>
    {

        #region Members

        private NativeString X;
        private NativeString Y;
        private NativeString Z;
        private NativeString Description;
        #endregion

        /// <summary>
        /// Z and Description are optional and are freed on every call. X and Y are freed only on a
        /// full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            Z.Destroy();
            Description.Destroy();

            if (optionalsOnly)
            {
                return;
            }

            X.Destroy();
            Y.Destroy();
        }

        /// <summary>
        /// No member is a key, so keysOnly is ignored. Optional members go through
        /// FromNativeOptional.
        /// </summary>
        public void FromNative(BaseLocation sample, bool keysOnly = false)
        {

            sample.X = X.FromNative();
            sample.Y = Y.FromNative();
            sample.Z = Z.FromNativeOptional();
            sample.Description = Description.FromNativeOptional();
        }

        /// <summary>
        /// Only the required X and Y are initialized. The optional Z and Description are not
        /// touched here.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            X.Initialize(10, allocateMemory);
            Y.Initialize(10, allocateMemory);
        }

        /// <summary>
        /// Only X and Y are null-checked. Z and Description go through ToNativeOptional with bounds
        /// 10 and 20, which repeat the CreateString lengths in BaseLocationPlugin.
        /// </summary>
        public void ToNative(BaseLocation sample, bool keysOnly = false)
        {

            if (sample.X == null)
            {
                throw new ArgumentNullException(nameof(sample.X),
                    "Non-optional string " + "X" + " cannot be null.");
            }

            X.ToNative(sample.X, 10);

            if (sample.Y == null)
            {
                throw new ArgumentNullException(nameof(sample.Y),
                    "Non-optional string " + "Y" + " cannot be null.");
            }

            Y.ToNative(sample.Y, 10);

            Z.ToNativeOptional(sample.Z, 10);
            Description.ToNativeOptional(sample.Description, 20);
        }
    }


    internal class BaseLocationPlugin
        : InterpretedTypePlugin<BaseLocation,
        BaseLocationUnmanaged>
    {
        /// <summary>
        /// Second base argument is false because no member of BaseLocation is declared as a key.
        /// </summary>
        internal BaseLocationPlugin()
            : base(
                "global::" + typeof(BaseLocation).FullName,
                false,
                CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The last flag is true for Z and Description, which are exactly the members
            // BaseLocationUnmanaged handles with the Optional calls.
            var optionalMemberList = new StructMember[]
            {
                new StructMember("X", factory.CreateString(10), 0, false, false, false),
                new StructMember("Y", factory.CreateString(10), 1, false, false, false),
                new StructMember("Z", factory.CreateString(10), 2, false, false, true),
                new StructMember("Description", factory.CreateString(20), 3, false, false, true)
            };

            var type = typeSupportFactory.CreateTypeWithAccessInfo<BaseLocationUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseLocation")
                .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form of a match status: three required strings bounded to 12, and three int
    /// counters that are copied by value.
    /// </summary>
    public struct BaseMatchStatusUnmanaged : INativeTopicType<BaseMatchStatus>
    {

        #region Members

        private NativeString TimePlayed;
        private NativeString TimePlayedMin;
        private NativeString TimeNoScore;
        private int LeadChange;
        private int LeadTied;
        private int Attendance;
        #endregion

        /// <summary>
        /// No member is optional, so an optionalsOnly call frees nothing. The int fields never need
        /// freeing.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            if (optionalsOnly)
            {
                return;
            }

            TimePlayed.Destroy();
            TimePlayedMin.Destroy();
            TimeNoScore.Destroy();
        }

        /// <summary>
        /// No member is a key, so keysOnly is not consulted and all six values are copied to the
        /// sample.
        /// </summary>
        public void FromNative(BaseMatchStatus sample, bool keysOnly = false)
        {

            sample.TimePlayed = TimePlayed.FromNative();
            sample.TimePlayedMin = TimePlayedMin.FromNative();
            sample.TimeNoScore = TimeNoScore.FromNative();
            sample.LeadChange = LeadChange;
            sample.LeadTied = LeadTied;
            sample.Attendance = Attendance;
        }

        /// <summary>
        /// All three strings get bound 12, and the counters start at 0.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            TimePlayed.Initialize(12, allocateMemory);
            TimePlayedMin.Initialize(12, allocateMemory);
            TimeNoScore.Initialize(12, allocateMemory);
            LeadChange = 0;
            LeadTied = 0;
            Attendance = 0;
        }

        /// <summary>
        /// The strings are checked and written in declaration order, and the ints are copied last.
        /// A null TimeNoScore therefore throws after the first two strings are written but before
        /// any counter is.
        /// </summary>
        public void ToNative(BaseMatchStatus sample, bool keysOnly = false)
        {

            if (sample.TimePlayed == null)
            {
                throw new ArgumentNullException(nameof(sample.TimePlayed),
                    "Non-optional string " + "TimePlayed" + " cannot be null.");
            }

            TimePlayed.ToNative(sample.TimePlayed, 12);

            if (sample.TimePlayedMin == null)
            {
                throw new ArgumentNullException(nameof(sample.TimePlayedMin),
                    "Non-optional string " + "TimePlayedMin" + " cannot be null.");
            }

            TimePlayedMin.ToNative(sample.TimePlayedMin, 12);

            if (sample.TimeNoScore == null)
            {
                throw new ArgumentNullException(nameof(sample.TimeNoScore),
                    "Non-optional string " + "TimeNoScore" + " cannot be null.");
            }

            TimeNoScore.ToNative(sample.TimeNoScore, 12);
            LeadChange = sample.LeadChange;
            LeadTied = sample.LeadTied;
            Attendance = sample.Attendance;
        }
    }


    /// <summary>
    /// Second base argument is false because no member of BaseMatchStatus is declared as a key.
    /// </summary>
    internal class BaseMatchStatusPlugin
        : InterpretedTypePlugin<BaseMatchStatus,
        BaseMatchStatusUnmanaged>
    {
        internal BaseMatchStatusPlugin()
            : base(
                "global::" + typeof(BaseMatchStatus).FullName,
                false,
                CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The ints are described with GetPrimitiveType<int>, which matches the plain int
            // fields of the unmanaged struct. Each string bound is 12.
            var optionalMemberList = new StructMember[]
            {
                new StructMember("TimePlayed", factory.CreateString(12), 0, false, false, false),
                new StructMember("TimePlayedMin", factory.CreateString(12), 1, false, false, false),
                new StructMember("TimeNoScore", factory.CreateString(12), 2, false, false, false),
                new StructMember("LeadChange", factory.GetPrimitiveType<int>(), 3, false, false, false),
                new StructMember("LeadTied", factory.GetPrimitiveType<int>(), 4, false, false, false),
                new StructMember("Attendance", factory.GetPrimitiveType<int>(), 5, false, false, false)
            };

            var type = typeSupportFactory.CreateTypeWithAccessInfo<BaseMatchStatusUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseMatchStatus")
                .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form holding one date-time string, bounded to 29, which is also the type's key.
    /// </summary>
    public struct BaseMeasurementDateTimeUnmanaged : INativeTopicType<BaseMeasurementDateTime>
    {

        #region Members

        private NativeString DateTime;
        #endregion

        /// <summary>
        /// The only member is required, so an optionalsOnly call returns at once without freeing
        /// anything.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            if (optionalsOnly)
            {
                return;
            }

            DateTime.Destroy();
        }

        /// <summary>
        /// The only member is the key, so keysOnly changes nothing and the value is always read.
        /// </summary>
        public void FromNative(BaseMeasurementDateTime sample, bool keysOnly = false)
        {

            sample.DateTime = DateTime.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            DateTime.Initialize(29, allocateMemory);
        }

        /// <summary>
        /// A null DateTime throws ArgumentNullException. Otherwise the string is written with bound
        /// 29, and keysOnly makes no difference.
        /// </summary>
        public void ToNative(BaseMeasurementDateTime sample, bool keysOnly = false)
        {

            if (sample.DateTime == null)
            {
                throw new ArgumentNullException(nameof(sample.DateTime),
                    "Non-optional string " + "DateTime" + " cannot be null.");
            }

            DateTime.ToNative(sample.DateTime, 29);
        }
    }


    internal class BaseMeasurementDateTimePlugin
        : InterpretedTypePlugin<BaseMeasurementDateTime,
        BaseMeasurementDateTimeUnmanaged>
    {
        /// <summary>
        /// Second base argument is true, matching DateTime being declared as a key below.
        /// </summary>
        internal BaseMeasurementDateTimePlugin()
            : base(
                "global::" + typeof(BaseMeasurementDateTime).FullName,
                true,
                CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var optionalMemberList = new StructMember[]
            {
                new StructMember("DateTime", factory.CreateString(29), 0, false, true, false)
            };

            var type =
                typeSupportFactory.CreateTypeWithAccessInfo<BaseMeasurementDateTimeUnmanaged>(factory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::BaseMeasurementDateTime")
                    .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form of a person's name: FirstName is optional and LastName is required, and both
    /// are bounded to 30.
    /// </summary>
    public struct BaseNameUnmanaged : INativeTopicType<BaseName>
    {

        #region Members

        private NativeString FirstName;
        private NativeString LastName;
        #endregion

        /// <summary>
        /// FirstName is optional and is freed on every call. LastName is freed only on a full
        /// destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            FirstName.Destroy();

            if (optionalsOnly)
            {
                return;
            }

            LastName.Destroy();
        }

        /// <summary>
        /// Uses the optional read for FirstName and the required read for LastName. The type has no
        /// key, so keysOnly is ignored.
        /// </summary>
        public void FromNative(BaseName sample, bool keysOnly = false)
        {

            sample.FirstName = FirstName.FromNativeOptional();
            sample.LastName = LastName.FromNative();
        }

        /// <summary>
        /// Only the required LastName is initialized, with bound 30.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            LastName.Initialize(30, allocateMemory);
        }

        /// <summary>
        /// FirstName is written through the optional path before LastName is checked. A null
        /// LastName therefore throws after FirstName has already been stored.
        /// </summary>
        public void ToNative(BaseName sample, bool keysOnly = false)
        {

            FirstName.ToNativeOptional(sample.FirstName, 30);

            if (sample.LastName == null)
            {
                throw new ArgumentNullException(nameof(sample.LastName),
                    "Non-optional string " + "LastName" + " cannot be null.");
            }

            LastName.ToNative(sample.LastName, 30);
        }
    }


    internal class BaseNamePlugin
        : InterpretedTypePlugin<BaseName,
        BaseNameUnmanaged>
    {
        /// <summary>
        /// Second base argument is false because neither name is declared as a key.
        /// </summary>
        internal BaseNamePlugin()
            : base(
                "global::" + typeof(BaseName).FullName,
                false,
                CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The last flag is true only for FirstName, matching its optional handling in
            // BaseNameUnmanaged.
            var optionalMemberList = new StructMember[]
            {
                new StructMember("FirstName", factory.CreateString(30), 0, false, false, true),
                new StructMember("LastName", factory.CreateString(30), 1, false, false, false)
            };

            var type = typeSupportFactory.CreateTypeWithAccessInfo<BaseNameUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseName")
                .AddMembers(optionalMemberList));

            return type;
        }
    }


    /// <summary>
    /// Unmanaged form of a full names list. It adds a required ShirtName string bounded to 30 and
    /// two nested split-name structs to the formatted names and additional-names sequence of
    /// BaseItemNamesListUnmanaged.
    /// </summary>
    public struct BaseNamesListUnmanaged : INativeTopicType<BaseNamesList>
    {

        #region Members

        private BaseFormattedNameUnmanaged PrintName;
        private BaseFormattedNameUnmanaged TVName;
        private BaseFormattedNameUnmanaged SCBName;
        private NativeString ShirtName;
        private NativeSeq AdditionalNames;
        private BaseSplittedNameUnmanaged SplittedTVName;
        private BaseSplittedNameUnmanaged SplittedSCBName;
        #endregion

        /// <summary>
        /// Nested structs and the sequence receive the flag and apply it themselves. ShirtName is
        /// required, so it is freed only on a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            PrintName.Destroy(optionalsOnly);
            TVName.Destroy(optionalsOnly);
            SCBName.Destroy(optionalsOnly);
            AdditionalNames.Destroy<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(optionalsOnly);
            SplittedTVName.Destroy(optionalsOnly);
            SplittedSCBName.Destroy(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            ShirtName.Destroy();
        }

        /// <summary>
        /// No member is a key, so keysOnly is not used. The nested structs and the sequence fill
        /// the sample's existing sub-objects, while ShirtName is assigned directly.
        /// </summary>
        public void FromNative(BaseNamesList sample, bool keysOnly = false)
        {

            PrintName.FromNative(sample.PrintName);
            TVName.FromNative(sample.TVName);
            SCBName.FromNative(sample.SCBName);
            sample.ShirtName = ShirtName.FromNative();
            AdditionalNames.FromNative<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(
                sample.AdditionalNames);
            SplittedTVName.FromNative(sample.SplittedTVName);
            SplittedSCBName.FromNative(sample.SplittedSCBName);
        }

        /// <summary>
        /// Nested structs receive both allocation flags. ShirtName gets bound 30, and the sequence
        /// gets 0 and int.MaxValue as in BaseItemNamesListUnmanaged.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            PrintName.Initialize(allocatePointers, allocateMemory);
            TVName.Initialize(allocatePointers, allocateMemory);
            SCBName.Initialize(allocatePointers, allocateMemory);
            ShirtName.Initialize(30, allocateMemory);
            AdditionalNames.Initialize<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(0, int.MaxValue,
                allocateMemory);
            SplittedTVName.Initialize(allocatePointers, allocateMemory);
            SplittedSCBName.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// The three formatted names are written before ShirtName is checked. A null ShirtName
        /// therefore throws after those nested members are written but before the sequence and
        /// split names are.
        /// </summary>
        public void ToNative(BaseNamesList sample, bool keysOnly = false)
        {

            PrintName.ToNative(sample.PrintName);
            TVName.ToNative(sample.TVName);
            SCBName.ToNative(sample.SCBName);

            if (sample.ShirtName == null)
            {
                throw new ArgumentNullException(nameof(sample.ShirtName),
                    "Non-optional string " + "ShirtName" + " cannot be null.");
            }

            ShirtName.ToNative(sample.ShirtName, 30);
            AdditionalNames.ToNative<BaseAdditionalNameTitle, BaseAdditionalNameTitleUnmanaged>(sample.AdditionalNames);
            SplittedTVName.ToNative(sample.SplittedTVName);
            SplittedSCBName.ToNative(sample.SplittedSCBName);
        }
    }
}
