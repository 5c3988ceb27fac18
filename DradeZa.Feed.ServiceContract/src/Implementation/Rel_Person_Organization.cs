/*
 * Converts a Rel_Person_Organization sample between managed and native form and describes it as a
 * five-member dynamic struct type. PersonId and OrganizationId are required key strings of bound
 * 40 that every conversion handles first. A keysOnly call stops after them. Every method forwards
 * its flag to the Source, StfTime and TimeCode header structs.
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
    /// Native representation of <see cref="Rel_Person_Organization"/> .
    /// </summary>
    public struct Rel_Person_OrganizationUnmanaged : INativeTopicType<Rel_Person_Organization>
    {


        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// The two key strings. They get a capacity of 40 in Initialize and the same length in
        /// ToNative.
        /// </summary>
        private NativeString PersonId;
        private NativeString OrganizationId;
        /// <summary>
        /// Neither id is optional, so with optionalsOnly set only the nested structs release
        /// anything.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            PersonId.Destroy();
            OrganizationId.Destroy();
        }
        /// <summary>
        /// With keysOnly true, only PersonId and OrganizationId are set on the sample.
        /// </summary>
        public void FromNative(Rel_Person_Organization sample, bool keysOnly = false)
        {
            sample.PersonId = PersonId.FromNative();
            sample.OrganizationId = OrganizationId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }
        /// <summary>
        /// Initializes the nested structs, then gives each id a capacity of 40.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            PersonId.Initialize(40, allocateMemory);
            OrganizationId.Initialize(40, allocateMemory);
        }
        /// <summary>
        /// A null PersonId throws before any write, but a null OrganizationId throws after PersonId
        /// has been overwritten.
        /// </summary>
        public void ToNative(Rel_Person_Organization sample, bool keysOnly = false)
        {
            if (sample.PersonId == null)
            {
                throw new ArgumentNullException("PersonId", "Non-optional string PersonId cannot be null.");
            }
            PersonId.ToNative(sample.PersonId, 40);
            if (sample.OrganizationId == null)
            {
                throw new ArgumentNullException("OrganizationId", "Non-optional string OrganizationId cannot be null.");
            }
            OrganizationId.ToNative(sample.OrganizationId, 40);
            // Returning here leaves the native Source, StfTime and TimeCode with their earlier
            // contents.
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    internal class Rel_Person_OrganizationPlugin : InterpretedTypePlugin<Rel_Person_Organization, Rel_Person_OrganizationUnmanaged>
    {

        /// <summary>
        /// The base type is built with isPublic false, so the nested types come through the same
        /// non-public factory path.
        /// </summary>
        internal Rel_Person_OrganizationPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Rel_Person_Organization", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Member ids run from 0 to 4 in declaration order. Both id strings carry the key flag and
        /// none is optional.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] _Members = new StructMember[5]{
                new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false), 
                new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false), 
                new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false), 
                new StructMember("PersonId", factory.CreateString(40u), 3, false, true, false), 
                new StructMember("OrganizationId", factory.CreateString(40u), 4, false, true, false), 
                };
            DynamicType returnedType = tsf.CreateTypeWithAccessInfo<Rel_Person_OrganizationUnmanaged>
                (factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible).WithName("DradeZa::Feed::ServiceContract::Rel_Person_Organization").AddMembers(_Members));
            return returnedType;
        }
    }

}
