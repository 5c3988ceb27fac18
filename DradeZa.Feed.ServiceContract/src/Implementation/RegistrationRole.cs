/*
 * Converts a RegistrationRole sample to and from its native layout and describes that layout as a
 * seven-member dynamic struct type. RegistrationRoleUnmanaged forwards to the nested Source,
 * StfTime and TimeCode structs and to the Details sequence of BaseCodeValue elements, and keeps
 * the two strings RegistrationRoleId and Name itself. The key is the pair of RegistrationRoleId
 * and the enum TypeId, and both conversions handle that pair before the keysOnly return.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.Utility;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Types.NativeInterface;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Native representation of <see cref="RegistrationRole"/> .
    /// </summary>
    public struct RegistrationRoleUnmanaged : INativeTopicType<RegistrationRole>
    {


        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Key string with a bound of 40 in Initialize, ToNative and CreateDynamicType alike.
        /// </summary>
        private NativeString RegistrationRoleId;
        /// <summary>
        /// Enum part of the key. As a plain value it needs no capacity in Initialize and no call in
        /// Destroy.
        /// </summary>
        private RegistrationRoleTypeIdKind TypeId;
        /// <summary>
        /// Required non-key string with a bound of 80. ToNative rejects a null value for it.
        /// </summary>
        private NativeString Name;
        private NativeSeq Details;
        /// <summary>
        /// Details and the nested structs are released on every call, but RegistrationRoleId and
        /// Name only when optionalsOnly is false, because neither is optional.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Details.Destroy<BaseCodeValue, BaseCodeValueUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            RegistrationRoleId.Destroy();
            Name.Destroy();
        }
        /// <summary>
        /// A key-only read sets RegistrationRoleId and TypeId and leaves Name, Details and the
        /// sample's nested parts unchanged.
        /// </summary>
        public void FromNative(RegistrationRole sample, bool keysOnly = false)
        {
            sample.RegistrationRoleId = RegistrationRoleId.FromNative();
            sample.TypeId = TypeId;
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Name = Name.FromNative();
            Details.FromNative<BaseCodeValue, BaseCodeValueUnmanaged>(sample.Details, false);
        }
        /// <summary>
        /// Gives RegistrationRoleId a capacity of 40 and Name a capacity of 80, matching the
        /// ToNative lengths, and resets TypeId to UNDEFINED.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            RegistrationRoleId.Initialize(40, allocateMemory);
            TypeId = RegistrationRoleTypeIdKind.UNDEFINED;
            Name.Initialize(80, allocateMemory);
            Details.Initialize<BaseCodeValue, BaseCodeValueUnmanaged>(0, int.MaxValue, allocateMemory);
        }
        /// <summary>
        /// Writes the key first. A null RegistrationRoleId throws before anything is written, while
        /// a null Name throws only after the key and the three nested structs have been filled.
        /// </summary>
        public void ToNative(RegistrationRole sample, bool keysOnly = false)
        {
            if (sample.RegistrationRoleId == null)
            {
                throw new ArgumentNullException("RegistrationRoleId", "Non-optional string RegistrationRoleId cannot be null.");
            }
            RegistrationRoleId.ToNative(sample.RegistrationRoleId, 40);
            // TypeId is copied before the keysOnly check because it belongs to the key.
            TypeId = sample.TypeId;
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            if (sample.Name == null)
            {
                throw new ArgumentNullException("Name", "Non-optional string Name cannot be null.");
            }
            Name.ToNative(sample.Name, 80);
            Details.ToNative<BaseCodeValue, BaseCodeValueUnmanaged>(sample.Details, false);
        }
    }

    internal class RegistrationRolePlugin : InterpretedTypePlugin<RegistrationRole, RegistrationRoleUnmanaged>
    {

        internal RegistrationRolePlugin()
            : base("global::DradeZa.Feed.ServiceContract.RegistrationRole", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Members 3 and 4 carry the key flag, matching the two values converted before the
        /// keysOnly return. No member is flagged optional, which fits ToNative treating Name as
        /// required.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] _Members = new StructMember[7]{
                new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false), 
                new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false), 
                new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false), 
                new StructMember("RegistrationRoleId", factory.CreateString(40u), 3, false, true, false), 
                new StructMember("TypeId", RegistrationRoleTypeIdKindSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, true, false), 
                new StructMember("Name", factory.CreateString(80u), 5, false, false, false), 
                new StructMember("Details", tsf.CreateSequenceWithAccessInfo(factory,BaseCodeValueSupport.Instance.GetDynamicTypeInternal(isPublic),2147483647U), 6, false, false, false), 
                };
            DynamicType returnedType = tsf.CreateTypeWithAccessInfo<RegistrationRoleUnmanaged>
                (factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible).WithName("DradeZa::Feed::ServiceContract::RegistrationRole").AddMembers(_Members));
            return returnedType;
        }
    }

}
