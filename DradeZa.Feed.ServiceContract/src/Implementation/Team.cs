/*
 * Converts the managed Team sample to and from a native struct and describes its layout to the
 * type system. TeamPlugin builds the description once, at construction. TeamUnmanaged handles the
 * single key, TeamId, first and stops after it on keys-only passes. It then handles nested name
 * structures, an optional IsCurrent flag and a sequence of extension records. Destroy, Initialize,
 * ToNative and FromNative each visit the members in a fixed order and pass nested work to the
 * matching unmanaged types.
 */
using System;

using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class TeamPlugin : InterpretedTypePlugin<Team, TeamUnmanaged>
    {
        /// <summary>
        /// Passes true, like the other keyed plugins, together with the non-public type
        /// description.
        /// </summary>
        internal TeamPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.Team",
            true,
            CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // TeamId (bound 40) is the only member marked as a key by the fifth argument.
            // IsCurrent is the only member marked optional by the sixth. Details is a sequence
            // bounded by 2147483647, which equals Int32.MaxValue.
            var structMembers = new StructMember[] {
                new StructMember(@"Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new StructMember(@"StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember(@"TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember(@"TeamId", factory.CreateString(40), 3, false, true, false),
                new StructMember(@"TeamType", factory.CreateString(10), 4, false, false, false),
                new StructMember(@"Name", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false),
                new StructMember(@"FormattedName", BaseNamesListSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false),
                new StructMember(@"IsCurrent", factory.GetPrimitiveType<Boolean>(), 7, false, false, true),
                new StructMember(@"Details", typeSupportFactory.CreateSequenceWithAccessInfo(factory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647), 8, false, false, false),
            };
            // Registers the struct as extensible under its scoped name, with TeamUnmanaged as its
            // native layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<TeamUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.EXTENSIBLE_EXTENSIBILITY)
                    .WithName("DradeZa::Feed::ServiceContract::Team")
                    .AddMembers(structMembers));
        }
    }

    public struct TeamUnmanaged : INativeTopicType<Team>
    {
        #region Members
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString TeamId;
        private NativeString TeamType;
        private BaseFormattedNameUnmanaged Name;
        private BaseNamesListUnmanaged FormattedName;
        /// <summary>
        /// The optional bool is kept in an unmanaged optional wrapper, which is typed as Boolean in
        /// its conversion calls.
        /// </summary>
        private NativeUnmanagedOptional IsCurrent;
        private NativeSeq Details;
        #endregion

        #region Methods
        /// <summary>
        /// The nested structs, the optional IsCurrent and the Details sequence are all told
        /// optionalsOnly. TeamId and TeamType are freed only on a full pass.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            this.Name.Destroy(optionalsOnly);
            this.FormattedName.Destroy(optionalsOnly);
            this.IsCurrent.Destroy(optionalsOnly);
            this.Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            this.TeamId.Destroy();
            this.TeamType.Destroy();
        }

        public void FromNative(Team sample, bool keysOnly = false)
        {
            // The single key is read before the keysOnly return, so a keys-only read fills only
            // TeamId.
            sample.TeamId = this.TeamId.FromNative();

            if (keysOnly)
            {
                return;
            }

            this.Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            // TeamType is not a key, so it is read only on a full pass.
            sample.TeamType = this.TeamType.FromNative();
            this.Name.FromNative(sample.Name, keysOnly);
            this.FormattedName.FromNative(sample.FormattedName, keysOnly);
            // Reads the optional flag as a Boolean.
            sample.IsCurrent = this.IsCurrent.FromNative<Boolean>();
            this.Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        /// <summary>
        /// IsCurrent is not prepared here; Initialize leaves the optional member alone.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            this.TeamId.Initialize(40, allocateMemory);
            this.TeamType.Initialize(10, allocateMemory);
            this.Name.Initialize(allocatePointers, allocateMemory);
            this.FormattedName.Initialize(allocatePointers, allocateMemory);
            // The sequence starts empty, with an Int32.MaxValue maximum.
            this.Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        /// <summary>
        /// Only TeamId is checked before the keysOnly return.
        /// </summary>
        public void ToNative(Team sample, bool keysOnly = false)
        {
            if (sample.TeamId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.TeamId),
                    "Non-optional string TeamId cannot be null.");
            }
            this.TeamId.ToNative(sample.TeamId, 40);

            if (keysOnly)
            {
                return;
            }

            this.Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            // TeamType is checked after the keysOnly return, so a keys-only write with a null
            // TeamType does not throw. On a full write, Source, StfTime and TimeCode are already
            // written by the time it throws.
            if (sample.TeamType == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.TeamType),
                    "Non-optional string TeamType cannot be null.");
            }
            this.TeamType.ToNative(sample.TeamType, 10);
            this.Name.ToNative(sample.Name, keysOnly);
            this.FormattedName.ToNative(sample.FormattedName, keysOnly);
            // The optional flag is stored without a null check, unlike the required strings.
            this.IsCurrent.ToNative<Boolean>(sample.IsCurrent);
            // Each extension record is converted through BaseExtensionUnmanaged.
            this.Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
        #endregion
    }
}
