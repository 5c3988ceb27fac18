/*
 * Carries a BaseUnitValue, a pair of strings each bounded to 10 characters, between its managed
 * form and its native layout, and defines its DDS type keyed on Unit. Initialize sizes both
 * strings. ToNative and FromNative copy Unit first and stop there on a keys-only pass. Destroy
 * frees both buffers.
 */
using System;
using System.Runtime.InteropServices;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    [StructLayout(
        LayoutKind.Sequential, 
        Pack = 8)]
    public struct BaseUnitValueUnmanaged : INativeTopicType<BaseUnitValue>
    {
        private NativeString Unit;
        private NativeString Value;

        /// <summary>
        /// Neither string is optional, so nothing is released when optionalsOnly is true; only a
        /// full release frees the Unit and Value buffers.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            Unit.Destroy();
            Value.Destroy();

        }

        public void FromNative(BaseUnitValue sample, bool keysOnly = false)
        {
            // Unit is read first so that a keys-only request still yields the key, and in that
            // case the sample's Value is left as it was.
            sample.Unit = Unit.FromNative();
            if (keysOnly)
            {
                return;
            }
            sample.Value = Value.FromNative();

        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Both bounds are 10, which matches CreateString(10) and the bound used in ToNative.
            Unit.Initialize(10, allocateMemory);
            Value.Initialize(10, allocateMemory);
        }

        public void ToNative(BaseUnitValue sample, bool keysOnly = false)
        {
            // Unit is checked even on a keys-only pass because it is the key, and a null Unit
            // throws before either buffer is written.
            if (sample.Unit == null)
            {
                throw new ArgumentNullException(
                    "Unit", "Non-optional string Unit cannot be null.");
            }
            Unit.ToNative(sample.Unit, 10);
            if (keysOnly)
            {
                return;
            }
            // If Value is null, the exception comes after Unit has been written, so the native
            // struct holds the new Unit alongside its earlier Value.
            if (sample.Value == null)
            {
                throw new ArgumentNullException(
                    "Value", "Non-optional string Value cannot be null.");
            }
            Value.ToNative(sample.Value, 10);

        }

    }

    internal class BaseUnitValuePlugin : InterpretedTypePlugin<BaseUnitValue, BaseUnitValueUnmanaged>
    {
        

        /// <summary>
        /// Passes true because the type is keyed on Unit.
        /// </summary>
        internal BaseUnitValuePlugin() : base(
            "global::DradeZa.Feed.ServiceContract.BaseUnitValue",
            true,
            CreateDynamicType(false)) { }
        
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            
            // Unit is flagged isKey: true, matching its place before the keysOnly return in
            // ToNative and FromNative.
            StructMember[] topicTypeStructMembers = {
                new StructMember(
                    name: "Unit",
                    type: typeFactory.CreateString(10),
                    id: 0,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Value",
                    type: typeFactory.CreateString(10),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            
            // Appendable extensibility lets later definitions add members after Value.
            DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<
                BaseUnitValueUnmanaged>(
                typeFactory
                    .BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::BaseUnitValue")
                    .AddMembers(topicTypeStructMembers));
            
            return type;
        }

    }
    
}
