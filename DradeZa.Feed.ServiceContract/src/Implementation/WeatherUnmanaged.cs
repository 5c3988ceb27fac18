/*
 * Converts Weather samples between the managed class and the native WeatherUnmanaged struct used
 * by the Renlarex DDS layer, and WeatherPlugin supplies the matching dynamic type. The key is made
 * of VenueLocationId, DateTimeId and ReportTypeId, and ToNative and FromNative copy these first
 * and return early when keysOnly is set. The other members fall into three groups: nested structs
 * and sequences, optional values stored as NativeUnmanagedOptional or optional strings, and
 * required strings that make ToNative throw when null. Initialize, the copy methods and
 * CreateDynamicType must agree on every string bound and sequence element type.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract.Implementation {

    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Collections.Generic;
    using global::Renlarex.Dds.NativeInterface.TypePlugin;

    /// <summary>
    /// Field order follows member IDs 0 to 17 in CreateDynamicType. Sequential layout fixes that
    /// order in memory, so the two lists must change together.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WeatherUnmanaged :
    INativeTopicType<global::DradeZa.Feed.ServiceContract.Weather> {

        // members

        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Bounded to 40 characters, the only string here not bounded to 20.
        /// </summary>
        private NativeString VenueLocationId;
        private BaseMeasurementDateTimeUnmanaged DateTimeId;
        /// <summary>
        /// A NativeSeq is typed only by the generic arguments at each call. Destroy, Initialize,
        /// ToNative and FromNative must therefore name the same element pair, for example
        /// BaseCodeDescription with BaseCodeDescriptionUnmanaged for Forecasts.
        /// </summary>
        private NativeSeq Forecasts;
        /// <summary>
        /// An optional single-precision value, read back as a nullable float.
        /// </summary>
        private NativeUnmanagedOptional Humidity;
        private NativeString WeatherConditionId;
        private NativeSeq Precipitations;
        /// <summary>
        /// An optional enum held as its Int32 value. FromNative casts it back to a nullable
        /// WeatherPrecipitationTypeKind.
        /// </summary>
        private NativeUnmanagedOptional PrecipitationType;
        private NativeString WaterConditionId;
        private NativeSeq Pressures;
        /// <summary>
        /// Stored directly as the enum rather than as an optional, because it belongs to the key.
        /// </summary>
        private global::DradeZa.Feed.ServiceContract.WeatherReportTypeIdKind ReportTypeId;
        private NativeString SnowIceConditionId;
        private NativeSeq Temperatures;
        private NativeSeq WindSpeeds;
        private NativeString WindDirectionId;
        private NativeSeq Details;

        // methods

        public void Destroy(bool optionalsOnly) {
            // Nested structs, sequences and optionals receive optionalsOnly and decide for
            // themselves what to free.
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            this.DateTimeId.Destroy(optionalsOnly);
            this.Forecasts.Destroy<global::DradeZa.Feed.ServiceContract.BaseCodeDescription, BaseCodeDescriptionUnmanaged>(optionalsOnly);
            this.Humidity.Destroy(optionalsOnly);
            this.Precipitations.Destroy<global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(optionalsOnly);
            this.PrecipitationType.Destroy(optionalsOnly);
            // WaterConditionId and SnowIceConditionId are optional strings, so they are destroyed
            // before the optionalsOnly check. The required strings below are destroyed only after
            // that check.
            this.WaterConditionId.Destroy();
            this.Pressures.Destroy<global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(optionalsOnly);
            this.SnowIceConditionId.Destroy();
            this.Temperatures.Destroy<global::DradeZa.Feed.ServiceContract.BaseTemperature, BaseTemperatureUnmanaged>(optionalsOnly);
            this.WindSpeeds.Destroy<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            this.Details.Destroy<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);

            // Only the three required strings remain here, and they are kept when only optionals
            // are destroyed.
            if (optionalsOnly) {
                return;
            }

            this.VenueLocationId.Destroy();
            this.WeatherConditionId.Destroy();
            this.WindDirectionId.Destroy();
        }

        /// <summary>
        /// Fills an existing sample in place. Scalars and strings are assigned directly. Nested
        /// structs and sequences are copied into the objects that sample.Source, sample.Forecasts
        /// and the like already reference.
        /// </summary>
        public void FromNative(
            global::DradeZa.Feed.ServiceContract.Weather sample,
            bool keysOnly = false) {
            // Key members are read before the keysOnly check. DateTimeId receives keysOnly, so its
            // nested struct reads only its own keys when the flag is set.
            sample.VenueLocationId = this.VenueLocationId.FromNative();
            this.DateTimeId.FromNative(sample.DateTimeId, keysOnly);
            sample.ReportTypeId = this.ReportTypeId;

            if (keysOnly) {
                return;
            }

            this.Source.FromNative(sample.Source, keysOnly);
            this.StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            // Sequences are always copied in full, so false is passed here instead of keysOnly.
            this.Forecasts.FromNative
                <global::DradeZa.Feed.ServiceContract.BaseCodeDescription, BaseCodeDescriptionUnmanaged>(sample.Forecasts, false);
            sample.Humidity = this.Humidity.FromNative<System.Single>();
            sample.WeatherConditionId = this.WeatherConditionId.FromNative();
            this.Precipitations.FromNative
                <global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(sample.Precipitations, false);
            sample.PrecipitationType = (global::DradeZa.Feed.ServiceContract.WeatherPrecipitationTypeKind?)this.PrecipitationType.FromNative<System.Int32>();
            // Optional strings are read with FromNativeOptional, the counterpart of
            // ToNativeOptional in ToNative.
            sample.WaterConditionId = this.WaterConditionId.FromNativeOptional();
            this.Pressures.FromNative
                <global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(sample.Pressures, false);
            sample.SnowIceConditionId = this.SnowIceConditionId.FromNativeOptional();
            this.Temperatures.FromNative
                <global::DradeZa.Feed.ServiceContract.BaseTemperature, BaseTemperatureUnmanaged>(sample.Temperatures, false);
            this.WindSpeeds.FromNative
                <global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.WindSpeeds, false);
            // WindDirectionId is required, so plain FromNative is used, as for WeatherConditionId.
            sample.WindDirectionId = this.WindDirectionId.FromNative();
            this.Details.FromNative
                <global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true) {
            this.Source.Initialize(allocatePointers, allocateMemory);
            this.StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            // The string bounds 40 and 20 must equal those passed in ToNative and declared in
            // CreateDynamicType.
            this.VenueLocationId.Initialize(40, allocateMemory);
            this.DateTimeId.Initialize(allocatePointers, allocateMemory);
            // Every sequence starts at length 0 with a maximum of Int32.MaxValue, the same bound
            // CreateDynamicType declares.
            this.Forecasts.Initialize<global::DradeZa.Feed.ServiceContract.BaseCodeDescription, BaseCodeDescriptionUnmanaged>(0, Int32.MaxValue, allocateMemory);
            this.WeatherConditionId.Initialize(20, allocateMemory);
            this.Precipitations.Initialize<global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(0, Int32.MaxValue, allocateMemory);
            this.Pressures.Initialize<global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(0, Int32.MaxValue, allocateMemory);
            // ReportTypeId is a plain enum field with no native storage, so it is reset to zero
            // rather than initialized.
            this.ReportTypeId = default;
            this.Temperatures.Initialize<global::DradeZa.Feed.ServiceContract.BaseTemperature, BaseTemperatureUnmanaged>(0, Int32.MaxValue, allocateMemory);
            this.WindSpeeds.Initialize<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
            this.WindDirectionId.Initialize(20, allocateMemory);
            this.Details.Initialize<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        public void ToNative(
            global::DradeZa.Feed.ServiceContract.Weather sample,
            bool keysOnly = false) {
            // VenueLocationId is checked first, so a null key throws before any member is written.
            if (sample.VenueLocationId == null) {
                throw new ArgumentNullException(
                    "VenueLocationId",
                    "Non-optional string VenueLocationId cannot be null.");
            }
            this.VenueLocationId.ToNative(sample.VenueLocationId, 40);
            this.DateTimeId.ToNative(sample.DateTimeId, keysOnly);
            // Keys are written before the keysOnly return, in the same order FromNative reads
            // them.
            this.ReportTypeId = sample.ReportTypeId;

            if (keysOnly) {
                return;
            }

            this.Source.ToNative(sample.Source, keysOnly);
            this.StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            this.Forecasts.ToNative
                <global::DradeZa.Feed.ServiceContract.BaseCodeDescription, BaseCodeDescriptionUnmanaged>(sample.Forecasts, false);
            this.Humidity.ToNative<System.Single>(sample.Humidity);
            // This check runs after Source, StfTime, TimeCode, Forecasts and Humidity are written.
            // A null WeatherConditionId therefore leaves those already converted in the struct.
            // The same holds for the WindDirectionId check further down.
            if (sample.WeatherConditionId == null) {
                throw new ArgumentNullException(
                    "WeatherConditionId",
                    "Non-optional string WeatherConditionId cannot be null.");
            }
            this.WeatherConditionId.ToNative(sample.WeatherConditionId, 20);
            this.Precipitations.ToNative
                <global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(sample.Precipitations, false);
            // Written through the optional wrapper as a nullable WeatherPrecipitationTypeKind.
            // FromNative reads it back as Int32 and casts it to the same nullable enum.
            this.PrecipitationType.ToNative<global::DradeZa.Feed.ServiceContract.WeatherPrecipitationTypeKind>((global::DradeZa.Feed.ServiceContract.WeatherPrecipitationTypeKind?)sample.PrecipitationType);
            // Optional strings go through ToNativeOptional with bound 20 and have no null check
            // here, unlike the required strings.
            this.WaterConditionId.ToNativeOptional(sample.WaterConditionId, 20);
            this.Pressures.ToNative
                <global::DradeZa.Feed.ServiceContract.BaseUnitValue, BaseUnitValueUnmanaged>(sample.Pressures, false);
            this.SnowIceConditionId.ToNativeOptional(sample.SnowIceConditionId, 20);
            this.Temperatures.ToNative
                <global::DradeZa.Feed.ServiceContract.BaseTemperature, BaseTemperatureUnmanaged>(sample.Temperatures, false);
            this.WindSpeeds.ToNative
                <global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.WindSpeeds, false);
            if (sample.WindDirectionId == null) {
                throw new ArgumentNullException(
                    "WindDirectionId",
                    "Non-optional string WindDirectionId cannot be null.");
            }
            this.WindDirectionId.ToNative(sample.WindDirectionId, 20);
            this.Details.ToNative
                <global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
    }

    /// <summary>
    /// Hands the base plugin the managed type name and the non-public dynamic type from
    /// CreateDynamicType(false).
    /// </summary>
    internal class WeatherPlugin : InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Weather, WeatherUnmanaged> {
        
        internal WeatherPlugin()
        : base("global::DradeZa.Feed.ServiceContract.Weather", true, CreateDynamicType(false)) {
        }
        
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
            bool isPublic = true) {
            var f = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var s = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The third argument of each StructMember is the member ID. The fifth is true for
            // VenueLocationId, DateTimeId and ReportTypeId, the key members. The sixth is true for
            // Humidity, PrecipitationType, WaterConditionId and SnowIceConditionId, the optional
            // members. Every sequence uses Int32.MaxValue as its bound, matching Initialize.
            var members = new[] {
                new global::Renlarex.Types.Dynamic.StructMember("Source",BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),0,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("StfTime",StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),1,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("TimeCode",QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),2,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("VenueLocationId",f.CreateString(40),3,false,true,false),new global::Renlarex.Types.Dynamic.StructMember("DateTimeId",BaseMeasurementDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic),4,false,true,false),new global::Renlarex.Types.Dynamic.StructMember("Forecasts",s.CreateSequenceWithAccessInfo(f,BaseCodeDescriptionSupport.Instance.GetDynamicTypeInternal(isPublic),Int32.MaxValue),5,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("Humidity",f.GetPrimitiveType<System.Single>(),6,false,false,true),new global::Renlarex.Types.Dynamic.StructMember("WeatherConditionId",f.CreateString(20),7,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("Precipitations",s.CreateSequenceWithAccessInfo(f,BaseUnitValueSupport.Instance.GetDynamicTypeInternal(isPublic),Int32.MaxValue),8,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("PrecipitationType",WeatherPrecipitationTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic),9,false,false,true),new global::Renlarex.Types.Dynamic.StructMember("WaterConditionId",f.CreateString(20),10,false,false,true),new global::Renlarex.Types.Dynamic.StructMember("Pressures",s.CreateSequenceWithAccessInfo(f,BaseUnitValueSupport.Instance.GetDynamicTypeInternal(isPublic),Int32.MaxValue),11,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("ReportTypeId",WeatherReportTypeIdKindSupport.Instance.GetDynamicTypeInternal(isPublic),12,false,true,false),new global::Renlarex.Types.Dynamic.StructMember("SnowIceConditionId",f.CreateString(20),13,false,false,true),new global::Renlarex.Types.Dynamic.StructMember("Temperatures",s.CreateSequenceWithAccessInfo(f,BaseTemperatureSupport.Instance.GetDynamicTypeInternal(isPublic),Int32.MaxValue),14,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("WindSpeeds",s.CreateSequenceWithAccessInfo(f,BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),Int32.MaxValue),15,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("WindDirectionId",f.CreateString(20),16,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("Details",s.CreateSequenceWithAccessInfo(f,BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),Int32.MaxValue),17,false,false,false),
            };
            // CreateTypeWithAccessInfo links the built struct type to WeatherUnmanaged. The type
            // is marked Extensible and named with :: scoping.
            return s.CreateTypeWithAccessInfo<WeatherUnmanaged>(
                f.BuildStruct().
                WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).
                WithName("DradeZa::Feed::ServiceContract::Weather").
                AddMembers(members));
        }
    }
}

#pragma warning restore 1591
