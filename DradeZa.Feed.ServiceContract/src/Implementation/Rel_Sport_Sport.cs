/*
 * Converts a Rel_Sport_Sport sample between its managed object and a sequential native struct, and
 * builds the dynamic type that describes it for registration. The struct holds three nested
 * structs, Source, StfTime and TimeCode, plus SportId and ParentSportId. Both IDs are bounded at
 * 10 in Initialize, ToNative and CreateString, so these three places must change together. The
 * keysOnly flag limits conversion to the two ID strings.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using System.Runtime.InteropServices;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// The fields are declared in the same order as member indices 0 to 4 below. Sequential layout
    /// makes that order the native memory order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct Rel_Sport_SportUnmanaged : INativeTopicType<Rel_Sport_Sport>
    {
        private BaseSourceUnmanaged Source;

        private StfTimeUnmanaged StfTime;

        private QuamemexTimeCodeUnmanaged TimeCode;

        private NativeString SportId;

        private NativeString ParentSportId;

        /// <summary>
        /// The nested structs get the flag passed through. SportId and ParentSportId are freed only
        /// when optionalsOnly is false, because the early return comes before them.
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
            SportId.Destroy();
            ParentSportId.Destroy();
        }

        /// <summary>
        /// The IDs are copied before the keysOnly return. A keys-only read therefore leaves the
        /// sample's Source, StfTime and TimeCode as they were.
        /// </summary>
        public void FromNative(Rel_Sport_Sport sample, bool keysOnly = false)
        {
            sample.SportId = SportId.FromNative();
            sample.ParentSportId = ParentSportId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }

        /// <summary>
        /// Both ID strings use the bound 10, matching the CreateString(10) members.
        /// allocatePointers is passed only to the nested structs.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            SportId.Initialize(10, allocateMemory);
            ParentSportId.Initialize(10, allocateMemory);
        }

        /// <summary>
        /// The null checks run in field order. A null ParentSportId throws only after SportId has
        /// been written. For example, a keys-only call with SportId "5" and ParentSportId "1"
        /// writes both strings and returns without touching the nested structs.
        /// </summary>
        public void ToNative(Rel_Sport_Sport sample, bool keysOnly = false)
        {
            if (sample.SportId == null)
            {
                throw new ArgumentNullException("SportId", "Non-optional string SportId cannot be null.");
            }
            SportId.ToNative(sample.SportId, 10);
            if (sample.ParentSportId == null)
            {
                throw new ArgumentNullException("ParentSportId", "Non-optional string ParentSportId cannot be null.");
            }
            ParentSportId.ToNative(sample.ParentSportId, 10);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    #region Rel_Sport_SportPlugin

    internal class Rel_Sport_SportPlugin : InterpretedTypePlugin<Rel_Sport_Sport, Rel_Sport_SportUnmanaged>
    {
        internal Rel_Sport_SportPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_Sport_Sport", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The fifth argument is true only for the two ID strings, which are exactly the fields
            // handled on the keysOnly paths.
            var membersRel_Sport_Sport = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("SportId", factory.CreateString(10), 3, false, true, false)
                    , new StructMember("ParentSportId", factory.CreateString(10), 4, false, true, false)
                };
            // Appendable extensibility lets later members be added only after index 4.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_Sport_SportUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_Sport_Sport")
                .AddMembers(membersRel_Sport_Sport));
            return localTypeSupport;
        }
    }

    #endregion
}
