/*
 * Converts a Rel_Organization_Organization sample, made of two id strings plus the Source, StfTime
 * and TimeCode header structs, between managed and native form, and describes it as a five-member
 * dynamic struct type. Both ids are required key strings of bound 40, so a keysOnly conversion
 * handles nothing else. Initialize, ToNative, FromNative and Destroy each forward their flag to
 * the three nested structs.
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
    /// Native representation of <see cref="Rel_Organization_Organization"/> .
    /// </summary>
    public struct Rel_Organization_OrganizationUnmanaged : INativeTopicType<Rel_Organization_Organization>
    {


        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// OrganizationId and ParentOrganizationId together form the key, and neither is optional.
        /// </summary>
        private NativeString OrganizationId;
        private NativeString ParentOrganizationId;
        /// <summary>
        /// No string here is optional, so when optionalsOnly is set only the nested structs release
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
            OrganizationId.Destroy();
            ParentOrganizationId.Destroy();
        }
        /// <summary>
        /// Reads both keys first. With keysOnly true, the sample's Source, StfTime and TimeCode
        /// stay unchanged.
        /// </summary>
        public void FromNative(Rel_Organization_Organization sample, bool keysOnly = false)
        {
            sample.OrganizationId = OrganizationId.FromNative();
            sample.ParentOrganizationId = ParentOrganizationId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }
        /// <summary>
        /// Both ids get a capacity of 40, the same bound used in ToNative and in CreateDynamicType.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            OrganizationId.Initialize(40, allocateMemory);
            ParentOrganizationId.Initialize(40, allocateMemory);
        }
        /// <summary>
        /// A null OrganizationId throws before any field is written, but a null
        /// ParentOrganizationId throws after OrganizationId has already been overwritten.
        /// </summary>
        public void ToNative(Rel_Organization_Organization sample, bool keysOnly = false)
        {
            if (sample.OrganizationId == null)
            {
                throw new ArgumentNullException("OrganizationId", "Non-optional string OrganizationId cannot be null.");
            }
            OrganizationId.ToNative(sample.OrganizationId, 40);
            if (sample.ParentOrganizationId == null)
            {
                throw new ArgumentNullException("ParentOrganizationId", "Non-optional string ParentOrganizationId cannot be null.");
            }
            ParentOrganizationId.ToNative(sample.ParentOrganizationId, 40);
            // With keysOnly true, only the two NativeString fields change.
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    internal class Rel_Organization_OrganizationPlugin : InterpretedTypePlugin<Rel_Organization_Organization, Rel_Organization_OrganizationUnmanaged>
    {

        /// <summary>
        /// The base type is built with isPublic false, so the nested header types also come through
        /// the non-public factory path.
        /// </summary>
        internal Rel_Organization_OrganizationPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Member ids run from 0 to 4 in declaration order. Both id strings have the key flag, none
        /// is optional, and the struct is extensible and named with :: separators.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] _Members = new StructMember[5]{
                new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false), 
                new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false), 
                new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false), 
                new StructMember("OrganizationId", factory.CreateString(40u), 3, false, true, false), 
                new StructMember("ParentOrganizationId", factory.CreateString(40u), 4, false, true, false), 
                };
            DynamicType returnedType = tsf.CreateTypeWithAccessInfo<Rel_Organization_OrganizationUnmanaged>
                (factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible).WithName("DradeZa::Feed::ServiceContract::Rel_Organization_Organization").AddMembers(_Members));
            return returnedType;
        }
    }

}
