/*
 * Converts a temperature reading between BaseTemperature and BaseTemperatureUnmanaged, and defines
 * its dynamic type. Unit, Code and Pos carry true as their fifth StructMember argument, and they
 * are the members handled before the keysOnly return. Value is converted only on full reads and
 * writes. Pos and Value are strings bounded at 3 and 8 characters, and those bounds are repeated
 * in Initialize, ToNative and CreateDynamicType.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.TypeInfo;
using Renlarex.Types.Dynamic;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseTemperatureUnmanaged : INativeTopicType <BaseTemperature>
    {
        BaseTemperatureUnitKind Unit;
        BaseTemperatureCodeKind Code;
        NativeString Pos;
        NativeString Value;
    
        /// <summary>
        /// The struct has no optional members, so a destroy with optionalsOnly true has nothing to
        /// release and returns at once.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            Pos.Destroy();
            Value.Destroy();

        }
        
        public void FromNative(BaseTemperature sample, bool keysOnly = false)
        {

            // A keys-only read still fills Unit, Code and Pos, since all three carry the fifth
            // flag; only Value is skipped.
            sample.Unit = Unit;
            sample.Code = Code;
            sample.Pos = Pos.FromNative();
            if (keysOnly)
            {
                return;
            }

            sample.Value = Value.FromNative();

        }
        
        
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            Unit = BaseTemperatureUnitKind.UNDEFINED;
            Code = BaseTemperatureCodeKind.UNDEFINED;
            Pos.Initialize(3, allocateMemory);
            Value.Initialize(8, allocateMemory);

        }
        
        public void ToNative(BaseTemperature sample, bool keysOnly = false)
        {

            // The enums are copied before the Pos null check, so a null Pos throws after Unit and
            // Code have already been written.
            Unit = sample.Unit;
            Code = sample.Code;
            if (sample.Pos == null)
            {
                throw new ArgumentNullException("Pos", "Non-optional string Pos cannot be null.");
            }

            Pos.ToNative(sample.Pos, 3);
            if (keysOnly)
            {
                return;
            }

            // Value is checked only after the keysOnly return, so a keys-only write accepts a
            // sample whose Value is null.
            if (sample.Value == null)
            {
                throw new ArgumentNullException("Value", "Non-optional string Value cannot be null.");
            }

            Value.ToNative(sample.Value, 8);

        }
    }

    internal class BaseTemperaturePlugin : InterpretedTypePlugin<BaseTemperature, BaseTemperatureUnmanaged>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal BaseTemperaturePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseTemperature", true, CreateDynamicType(false))
        {
        }
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] members = new StructMember[]
            {
                new StructMember("Unit", BaseTemperatureUnitKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, true, false),
                new StructMember("Code", BaseTemperatureCodeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, true, false),
                new StructMember("Pos", typeFactory.CreateString(3), 2, false, true, false),
                new StructMember("Value", typeFactory.CreateString(8), 3, false, false, false)
            };

            DynamicType type = supportFactory.CreateTypeWithAccessInfo<BaseTemperatureUnmanaged>(
                typeFactory.BuildStruct()
                         .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                         .WithName("DradeZa::Feed::ServiceContract::BaseTemperature")
                         .AddMembers(members));
            return type;
        }
    }
}
