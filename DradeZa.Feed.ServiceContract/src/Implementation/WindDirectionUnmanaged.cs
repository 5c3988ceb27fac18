/*
 * Converts WindDirection samples between the managed class and the fixed-layout
 * WindDirectionUnmanaged struct used by the Renlarex DDS layer, and WindDirectionPlugin supplies
 * the matching dynamic type. WindDirectionId, bounded to 20 characters, is the only key. ToNative
 * and FromNative handle it first and return early when keysOnly is set. Description holds up to 80
 * characters and, like the key, makes ToNative throw when null. Initialize sizes the strings and
 * nested parts before the struct is filled, and Destroy releases them.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract.Implementation {

    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Collections.Generic;
    using global::Renlarex.Dds.NativeInterface.TypePlugin;

    /// <summary>
    /// Here the key comes before Description, as member IDs 3 and 4, the reverse of the order in
    /// WeatherConditionUnmanaged. Field order and the IDs in CreateDynamicType must stay aligned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WindDirectionUnmanaged :
    INativeTopicType<global::DradeZa.Feed.ServiceContract.WindDirection> {

        // members

        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString WindDirectionId;
        private NativeString Description;

        // methods

        public void Destroy(bool optionalsOnly) {
            // The nested structs receive optionalsOnly and free only what that flag allows.
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);

            // Both strings are required, so they stay allocated when only optionals are destroyed.
            if (optionalsOnly) {
                return;
            }

            this.WindDirectionId.Destroy();
            this.Description.Destroy();
        }

        public void FromNative(
            global::DradeZa.Feed.ServiceContract.WindDirection sample,
            bool keysOnly = false) {
            // The key is always read. With keysOnly set, the sample's Source, StfTime, TimeCode
            // and Description keep their earlier values.
            sample.WindDirectionId = this.WindDirectionId.FromNative();

            if (keysOnly) {
                return;
            }

            this.Source.FromNative(sample.Source, keysOnly);
            this.StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Description = this.Description.FromNative();
        }

        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true) {
            this.Source.Initialize(allocatePointers, allocateMemory);
            this.StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            // The bounds 20 and 80 must match those in ToNative and CreateDynamicType.
            this.WindDirectionId.Initialize(20, allocateMemory);
            this.Description.Initialize(80, allocateMemory);
        }

        public void ToNative(
            global::DradeZa.Feed.ServiceContract.WindDirection sample,
            bool keysOnly = false) {
            // A null key throws before any member is written.
            if (sample.WindDirectionId == null) {
                throw new ArgumentNullException(
                    "WindDirectionId",
                    "Non-optional string WindDirectionId cannot be null.");
            }
            this.WindDirectionId.ToNative(sample.WindDirectionId, 20);

            if (keysOnly) {
                return;
            }

            this.Source.ToNative(sample.Source, keysOnly);
            this.StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            // This check runs after the three nested members are written, so a null Description
            // leaves them already converted in the struct.
            if (sample.Description == null) {
                throw new ArgumentNullException(
                    "Description",
                    "Non-optional string Description cannot be null.");
            }
            this.Description.ToNative(sample.Description, 80);
        }
    }

    internal class WindDirectionPlugin : InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.WindDirection, WindDirectionUnmanaged> {
        
        internal WindDirectionPlugin()
        : base("global::DradeZa.Feed.ServiceContract.WindDirection", true, CreateDynamicType(false)) {
        }
        
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
            bool isPublic = true) {
            // isPublic selects the type factory, and the plugin constructor passes false.
            var f = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var s = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The third argument of each StructMember is the member ID. The fifth is true only for
            // WindDirectionId, the member handled before the keysOnly return.
            var members = new[] {
                new global::Renlarex.Types.Dynamic.StructMember("Source",BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),0,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("StfTime",StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),1,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("TimeCode",QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),2,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("WindDirectionId",f.CreateString(20),3,false,true,false),new global::Renlarex.Types.Dynamic.StructMember("Description",f.CreateString(80),4,false,false,false),
            };
            // The struct type is marked Extensible and named with :: scoping.
            // CreateTypeWithAccessInfo links it to WindDirectionUnmanaged.
            return s.CreateTypeWithAccessInfo<WindDirectionUnmanaged>(
                f.BuildStruct().
                WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).
                WithName("DradeZa::Feed::ServiceContract::WindDirection").
                AddMembers(members));
        }
    }
}

#pragma warning restore 1591
