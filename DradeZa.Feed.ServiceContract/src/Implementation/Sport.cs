/*
 * Converts the managed Sport sample to and from a fixed native struct and describes that struct to
 * the dynamic type system. SportPlugin builds the type description once, in its constructor.
 * SportUnmanaged does the per-sample work: Initialize prepares each member, ToNative copies
 * managed values in, FromNative copies them back out, and Destroy releases what the members hold.
 * The key SportId is handled first in both copy directions, so a keys-only pass stops right after
 * it. Nested members hand their share of the work to their own unmanaged structs.
 */
using System;

using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class SportPlugin : InterpretedTypePlugin<Sport, SportUnmanaged>
    {
        /// <summary>
        /// Passes the non-public form of the type built by CreateDynamicType; the true flag is what
        /// every plugin here passes when its type has key members.
        /// </summary>
        internal SportPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.Sport",
            true,
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds the member types for Source, StfTime, TimeCode and Name from each nested type's
        /// support instance, so a layout change in those types reaches this struct through those
        /// calls. isPublic is forwarded to every call so the whole tree comes from the same
        /// factory.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member ids run 0 to 5 in field order. The fifth argument is true only for SportId,
            // the one member ToNative writes before its keysOnly return. The string bounds 10 and
            // 40 must match those used in Initialize and ToNative.
            var structMembers = new StructMember[] {
                new StructMember(@"Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new StructMember(@"StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember(@"TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember(@"SportId", factory.CreateString(10), 3, false, true, false),
                new StructMember(@"Name", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false),
                new StructMember(@"OrganizationId", factory.CreateString(40), 5, false, false, false),
            };
            // Marks the struct as extensible under its scoped name and binds SportUnmanaged as its
            // native layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<SportUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.EXTENSIBLE_EXTENSIBILITY)
                    .WithName("DradeZa::Feed::ServiceContract::Sport")
                    .AddMembers(structMembers));
        }
    }

    public struct SportUnmanaged : INativeTopicType<Sport>
    {
        #region Members
        /// <summary>
        /// Fields follow the same order as the six members declared in CreateDynamicType.
        /// </summary>
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString SportId;
        private BaseFormattedNameUnmanaged Name;
        private NativeString OrganizationId;
        #endregion

        #region Methods
        /// <summary>
        /// Nested members are released first, and optionalsOnly is passed on so each one frees only
        /// its optionals on a partial pass. The two strings are not optional, so they are freed
        /// only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            this.Name.Destroy(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            this.SportId.Destroy();
            this.OrganizationId.Destroy();
        }

        public void FromNative(Sport sample, bool keysOnly = false)
        {
            // The key is read before the keysOnly check, so a keys-only read still fills SportId
            // and leaves every other sample field as it was.
            sample.SportId = this.SportId.FromNative();

            if (keysOnly)
            {
                return;
            }

            // Nested values are written into the objects the sample already holds; keysOnly is
            // always false from here on.
            this.Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            this.Name.FromNative(sample.Name, keysOnly);
            sample.OrganizationId = this.OrganizationId.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            // The lengths 10 and 40 are the same bounds given to CreateString for these members.
            this.SportId.Initialize(10, allocateMemory);
            this.Name.Initialize(allocatePointers, allocateMemory);
            this.OrganizationId.Initialize(40, allocateMemory);
        }

        public void ToNative(Sport sample, bool keysOnly = false)
        {
            // A null key is rejected before anything is written; an empty string passes this
            // check.
            if (sample.SportId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.SportId),
                    "Non-optional string SportId cannot be null.");
            }
            this.SportId.ToNative(sample.SportId, 10);

            if (keysOnly)
            {
                return;
            }

            // The nested members are written before OrganizationId is checked, so a null
            // OrganizationId throws only after Source, StfTime, TimeCode and Name already hold the
            // new values.
            this.Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            this.Name.ToNative(sample.Name, keysOnly);
            if (sample.OrganizationId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.OrganizationId),
                    "Non-optional string OrganizationId cannot be null.");
            }
            this.OrganizationId.ToNative(sample.OrganizationId, 40);
        }
        #endregion
    }
}
