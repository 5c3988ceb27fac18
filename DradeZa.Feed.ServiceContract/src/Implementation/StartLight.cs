/*
 * Converts the managed StartLight sample to and from a native struct and describes its layout,
 * which includes a sequence of nested light records. StartLightPlugin builds the description once,
 * when it is constructed. StartLightUnmanaged copies values in both directions, sets up storage
 * and releases it. The two string keys, TournamentNodeId and ParticipantId, are handled before the
 * keysOnly cutoff in both copy directions. The Lights sequence passes each element through
 * BaseLightUnmanaged.
 */
using System;

using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class StartLightPlugin : InterpretedTypePlugin<StartLight, StartLightUnmanaged>
    {
        /// <summary>
        /// The true flag matches the other plugins whose types declare key members;
        /// CreateDynamicType(false) supplies the non-public form.
        /// </summary>
        internal StartLightPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.StartLight",
            true,
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Collects the member types, using the support instances for the nested structs and the
        /// factory for the bounded strings and the sequence.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The fifth argument is true for the two keys, TournamentNodeId (bound 80) and
            // ParticipantId (bound 40). The Lights sequence bound of 2147483647 equals the
            // Int32.MaxValue maximum used in Initialize.
            var structMembers = new StructMember[] {
                new StructMember(@"Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new StructMember(@"StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember(@"TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember(@"TournamentNodeId", factory.CreateString(80), 3, false, true, false),
                new StructMember(@"ParticipantId", factory.CreateString(40), 4, false, true, false),
                new StructMember(@"Lights", typeSupportFactory.CreateSequenceWithAccessInfo(factory, BaseLightSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647), 5, false, false, false),
            };
            // Registers the struct as extensible under its scoped name, with StartLightUnmanaged
            // as its native layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<StartLightUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.EXTENSIBLE_EXTENSIBILITY)
                    .WithName("DradeZa::Feed::ServiceContract::StartLight")
                    .AddMembers(structMembers));
        }
    }

    public struct StartLightUnmanaged : INativeTopicType<StartLight>
    {
        #region Members
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString TournamentNodeId;
        private NativeString ParticipantId;
        /// <summary>
        /// Holds the Lights elements in native form; its element conversions go through
        /// BaseLightUnmanaged.
        /// </summary>
        private NativeSeq Lights;
        #endregion

        #region Methods
        /// <summary>
        /// The sequence is released along with the nested structs on every pass and is told whether
        /// only optionals go. The key strings are freed only on a full pass.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            this.Lights.Destroy<BaseLight, BaseLightUnmanaged>(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            this.TournamentNodeId.Destroy();
            this.ParticipantId.Destroy();
        }

        public void FromNative(StartLight sample, bool keysOnly = false)
        {
            // Both keys are read before the keysOnly return, so a keys-only read fills exactly
            // these two fields.
            sample.TournamentNodeId = this.TournamentNodeId.FromNative();
            sample.ParticipantId = this.ParticipantId.FromNative();

            if (keysOnly)
            {
                return;
            }

            this.Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            // The literal false is what keysOnly holds at this point, because a true value has
            // already returned.
            this.Lights.FromNative<BaseLight, BaseLightUnmanaged>(sample.Lights, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            this.TournamentNodeId.Initialize(80, allocateMemory);
            this.ParticipantId.Initialize(40, allocateMemory);
            // The sequence starts empty, with length 0 and a maximum of Int32.MaxValue.
            this.Lights.Initialize<BaseLight, BaseLightUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        public void ToNative(StartLight sample, bool keysOnly = false)
        {
            // Each key is checked and written in turn. If ParticipantId is null, TournamentNodeId
            // has already been written before the exception is thrown.
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.TournamentNodeId),
                    "Non-optional string TournamentNodeId cannot be null.");
            }
            this.TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.ParticipantId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.ParticipantId),
                    "Non-optional string ParticipantId cannot be null.");
            }
            this.ParticipantId.ToNative(sample.ParticipantId, 40);

            if (keysOnly)
            {
                return;
            }

            this.Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Every element of sample.Lights is converted through BaseLightUnmanaged; the bound
            // set in Initialize limits the length.
            this.Lights.ToNative<BaseLight, BaseLightUnmanaged>(sample.Lights, false);
        }
        #endregion
    }
}
