/*
 * Converts WeatherCondition samples between the managed class and the fixed-layout
 * WeatherConditionUnmanaged struct used by the Renlarex DDS layer. WeatherConditionPlugin links
 * the managed type, the struct and the dynamic type built by CreateDynamicType. Initialize sizes
 * the strings and nested parts before the struct is filled. ToNative and FromNative copy values
 * across, and Destroy releases them. WeatherConditionId is the only key: both copy directions
 * handle it first and return early when keysOnly is set.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract.Implementation {

    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Collections.Generic;
    using global::Renlarex.Dds.NativeInterface.TypePlugin;

    /// <summary>
    /// Sequential layout keeps the fields in declaration order. That order matches member IDs 0 to
    /// 4 in CreateDynamicType, so a field added or moved here must be added or moved there too.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WeatherConditionUnmanaged :
    INativeTopicType<global::DradeZa.Feed.ServiceContract.WeatherCondition> {

        // members

        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Bounded to 80 characters. Initialize, ToNative and CreateDynamicType each repeat this
        /// bound, and all three must agree.
        /// </summary>
        private NativeString Description;
        /// <summary>
        /// The key, bounded to 20 characters in the same three places.
        /// </summary>
        private NativeString WeatherConditionId;

        // methods

        public void Destroy(bool optionalsOnly) {
            // The nested structs receive optionalsOnly and decide for themselves which of their
            // parts to free.
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);

            // Both strings are non-optional, so they stay allocated when only optionals are
            // destroyed.
            if (optionalsOnly) {
                return;
            }

            this.Description.Destroy();
            this.WeatherConditionId.Destroy();
        }

        public void FromNative(
            global::DradeZa.Feed.ServiceContract.WeatherCondition sample,
            bool keysOnly = false) {
            // The key is read even when keysOnly is true. In that case every other member of
            // sample keeps the value it had before the call.
            sample.WeatherConditionId = this.WeatherConditionId.FromNative();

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
            this.Description.Initialize(80, allocateMemory);
            this.WeatherConditionId.Initialize(20, allocateMemory);
        }

        public void ToNative(
            global::DradeZa.Feed.ServiceContract.WeatherCondition sample,
            bool keysOnly = false) {
            // A null key throws before anything is written, so the struct is unchanged after this
            // failure.
            if (sample.WeatherConditionId == null) {
                throw new ArgumentNullException(
                    "WeatherConditionId",
                    "Non-optional string WeatherConditionId cannot be null.");
            }
            this.WeatherConditionId.ToNative(sample.WeatherConditionId, 20);

            if (keysOnly) {
                return;
            }

            this.Source.ToNative(sample.Source, keysOnly);
            this.StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            // This check runs after Source, StfTime and TimeCode are written. A null Description
            // therefore leaves those three already converted in the struct.
            if (sample.Description == null) {
                throw new ArgumentNullException(
                    "Description",
                    "Non-optional string Description cannot be null.");
            }
            this.Description.ToNative(sample.Description, 80);
        }
    }

    internal class WeatherConditionPlugin : InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.WeatherCondition, WeatherConditionUnmanaged> {
        
        internal WeatherConditionPlugin()
        : base("global::DradeZa.Feed.ServiceContract.WeatherCondition", true, CreateDynamicType(false)) {
        }
        
        /// <summary>
        /// isPublic selects the type factory, and the plugin constructor asks for the non-public
        /// one. In each StructMember the third argument is the member ID. The fifth argument is
        /// true only for WeatherConditionId, the member handled before the keysOnly return.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
            bool isPublic = true) {
            var f = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var s = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            var members = new[] {
                new global::Renlarex.Types.Dynamic.StructMember("Source",BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),0,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("StfTime",StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),1,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("TimeCode",QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),2,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("Description",f.CreateString(80),3,false,false,false),new global::Renlarex.Types.Dynamic.StructMember("WeatherConditionId",f.CreateString(20),4,false,true,false),
            };
            return s.CreateTypeWithAccessInfo<WeatherConditionUnmanaged>(
                f.BuildStruct().
                WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).
                WithName("DradeZa::Feed::ServiceContract::WeatherCondition").
                AddMembers(members));
        }
    }
}

#pragma warning restore 1591
