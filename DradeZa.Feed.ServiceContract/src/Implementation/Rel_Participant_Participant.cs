/*
 * Converts a Rel_Participant_Participant sample between managed and native form and describes it
 * as a seven-member dynamic struct type. The key is the pair ParticipantId and
 * ParentParticipantId, both required strings of bound 40 that are converted before the keysOnly
 * return. Order and the optional 80-character Function string are carried only on full
 * conversions. Every method forwards its flag to the Source, StfTime and TimeCode structs.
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
    /// Native representation of <see cref="Rel_Participant_Participant"/> .
    /// </summary>
    public struct Rel_Participant_ParticipantUnmanaged : INativeTopicType<Rel_Participant_Participant>
    {


        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// The two key strings. Initialize gives each a capacity of 40, matching ToNative.
        /// </summary>
        private NativeString ParticipantId;
        private NativeString ParentParticipantId;
        /// <summary>
        /// Plain value: Initialize sets it to 0 and Destroy does not touch it.
        /// </summary>
        private int Order;
        /// <summary>
        /// Optional string with a bound of 80. Initialize gives it no capacity, and Destroy frees
        /// it even when optionalsOnly is set.
        /// </summary>
        private NativeString Function;
        /// <summary>
        /// Function is freed in the optional tier together with the nested structs, while the two
        /// key strings are freed only on a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Function.Destroy();
            if (optionalsOnly)
            {
                return;
            }
            ParticipantId.Destroy();
            ParentParticipantId.Destroy();
        }
        /// <summary>
        /// Order and Function are read only on full reads. Function goes through
        /// FromNativeOptional, which matches how ToNative writes it.
        /// </summary>
        public void FromNative(Rel_Participant_Participant sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();
            sample.ParentParticipantId = ParentParticipantId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Order = Order;
            sample.Function = Function.FromNativeOptional();
        }
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            ParticipantId.Initialize(40, allocateMemory);
            ParentParticipantId.Initialize(40, allocateMemory);
            Order = 0;
        }
        /// <summary>
        /// Checks each key for null just before writing it, so a null ParentParticipantId throws
        /// after ParticipantId has already been written.
        /// </summary>
        public void ToNative(Rel_Participant_Participant sample, bool keysOnly = false)
        {
            if (sample.ParticipantId == null)
            {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }
            ParticipantId.ToNative(sample.ParticipantId, 40);
            if (sample.ParentParticipantId == null)
            {
                throw new ArgumentNullException("ParentParticipantId", "Non-optional string ParentParticipantId cannot be null.");
            }
            ParentParticipantId.ToNative(sample.ParentParticipantId, 40);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Order is copied as is, and Function is written with its CreateString bound of 80
            // without a null check.
            Order = sample.Order;
            Function.ToNativeOptional(sample.Function, 80);
        }
    }

    internal class Rel_Participant_ParticipantPlugin : InterpretedTypePlugin<Rel_Participant_Participant, Rel_Participant_ParticipantUnmanaged>
    {

        internal Rel_Participant_ParticipantPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Member ids run from 0 to 6 in declaration order. Members 3 and 4 carry the key flag and
        /// member 6, Function, the optional flag, in line with the conversions above.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] _Members = new StructMember[7]{
                new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false), 
                new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false), 
                new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false), 
                new StructMember("ParticipantId", factory.CreateString(40u), 3, false, true, false), 
                new StructMember("ParentParticipantId", factory.CreateString(40u), 4, false, true, false), 
                new StructMember("Order", factory.GetPrimitiveType<int>(), 5, false, false, false), 
                new StructMember("Function", factory.CreateString(80u), 6, false, false, true), 
                };
            DynamicType returnedType = tsf.CreateTypeWithAccessInfo<Rel_Participant_ParticipantUnmanaged>
                (factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible).WithName("DradeZa::Feed::ServiceContract::Rel_Participant_Participant").AddMembers(_Members));
            return returnedType;
        }
    }

}
