/*
 * Maps BaseUniformPart samples between their managed form and a fixed-layout native struct, and
 * builds the matching dynamic DDS type. Initialize sets up BaseUniformPartUnmanaged, ToNative
 * fills it from a sample, FromNative reads it back and Destroy releases it; the plugin pairs that
 * struct with the type from CreateDynamicType. Code and Person together form the key, Color is a
 * string bounded to 40 characters, and RGB is a nested BaseRGBColor held in an optional slot.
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
    /// <summary>
    /// Sequential layout with 8-byte packing fixes the field order in memory, and the fields follow
    /// member ids 0 to 3 of CreateDynamicType.
    /// </summary>
    [StructLayout(
        LayoutKind.Sequential, 
        Pack = 8)]
    public struct BaseUniformPartUnmanaged : INativeTopicType<BaseUniformPart>
    {
        private BaseUniformPartCodeKind Code;
        private BaseUniformPartPersonKind Person;
        private NativeString Color;
        private NativeManagedOptional RGB;

        /// <summary>
        /// When optionalsOnly is true, only the RGB slot is released and the Color buffer is kept;
        /// a full release also frees Color.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            RGB.Destroy<BaseRGBColor, BaseRGBColorUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            Color.Destroy();

        }

        public void FromNative(BaseUniformPart sample, bool keysOnly = false)
        {
            sample.Code = Code;
            sample.Person = Person;
            // Code and Person alone are converted on a keys-only pass. They are the members
            // flagged isKey: true in the type.
            if (keysOnly)
            {
                return;
            }
            sample.Color = Color.FromNative();
            BaseRGBColor tempRGB;
            RGB.FromNative<BaseRGBColor, BaseRGBColorUnmanaged>(out tempRGB);
            sample.RGB = tempRGB;

        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Code = BaseUniformPartCodeKind.UNDEFINED;
            Person = BaseUniformPartPersonKind.UNDEFINED;
            // Gives Color a 40-character bound, the same bound used by CreateString(40) and passed
            // to ToNative.
            Color.Initialize(40, allocateMemory);
        }

        public void ToNative(BaseUniformPart sample, bool keysOnly = false)
        {
            Code = sample.Code;
            Person = sample.Person;
            if (keysOnly)
            {
                return;
            }
            // A null Color throws before anything is written to the Color buffer, but Code and
            // Person have already been copied by then.
            if (sample.Color == null)
            {
                throw new ArgumentNullException(
                    "Color", "Non-optional string Color cannot be null.");
            }
            Color.ToNative(sample.Color, 40);
            // RGB is written through the optional slot instead of being null-checked, and
            // FromNative reads it back through an out temporary.
            RGB.ToNative<BaseRGBColor, BaseRGBColorUnmanaged>(sample.RGB);

        }

    }

    internal class BaseUniformPartPlugin : InterpretedTypePlugin<BaseUniformPart, BaseUniformPartUnmanaged>
    {
        

        /// <summary>
        /// Passes true because this type is keyed, and the key is the pair Code and Person.
        /// </summary>
        internal BaseUniformPartPlugin() : base(
            "global::DradeZa.Feed.ServiceContract.BaseUniformPart",
            true,
            CreateDynamicType(false)) { }
        
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            
            // Code and Person get their enum types from their Support singletons with the same
            // isPublic flag as the struct. RGB is flagged isExternal, which matches the optional
            // slot it occupies in BaseUniformPartUnmanaged.
            StructMember[] topicTypeStructMembers = {
                new StructMember(
                    name: "Code",
                    type: BaseUniformPartCodeKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 0,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Person",
                    type: BaseUniformPartPersonKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 1,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Color",
                    type: typeFactory.CreateString(40),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "RGB",
                    type: BaseRGBColorSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 3,
                    isKey: false,
                    isOptional: false,
                    isExternal: true),
            };
            
            DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<
                BaseUniformPartUnmanaged>(
                typeFactory
                    .BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::BaseUniformPart")
                    .AddMembers(topicTypeStructMembers));
            
            return type;
        }

    }
    
}
