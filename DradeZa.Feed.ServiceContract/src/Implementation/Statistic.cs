/*
 * Converts the managed Statistic sample to and from a native struct that has six key members, two
 * optional strings and a sequence of stats. StatisticPlugin builds the type description once, at
 * construction. StatisticUnmanaged's ToNative and FromNative handle every key first (five strings
 * and an enum), stop there when keysOnly is set, and then handle the nested structs, the optional
 * strings and the sequence. Initialize prepares only the non-optional members. Destroy frees
 * optionals on every pass and non-optional strings only on a full one.
 */
using System;

using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class StatisticPlugin : InterpretedTypePlugin<Statistic, StatisticUnmanaged>
    {
        /// <summary>
        /// Passes true like the other keyed plugins, together with the non-public type description.
        /// </summary>
        internal StatisticPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.Statistic",
            true,
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Nested member types come from their support instances, the enum type comes from
        /// StatisticTypeIdKindSupport, and strings and the sequence are built by the factory.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Keys, marked by the fifth argument, are ids 3 to 7 and 9; Name and Rule, marked by
            // the sixth, are the optional strings. String bounds here (80, 40, 20, 20, 80, 20, 80)
            // must match those in Initialize and ToNative. The Stats sequence bound 2147483647
            // equals Int32.MaxValue.
            var structMembers = new StructMember[] {
                new StructMember(@"Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new StructMember(@"StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember(@"TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember(@"TournamentNodeId", factory.CreateString(80), 3, false, true, false),
                new StructMember(@"TeamId", factory.CreateString(40), 4, false, true, false),
                new StructMember(@"CategoryId", factory.CreateString(20), 5, false, true, false),
                new StructMember(@"TypeId", StatisticTypeIdKindSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, true, false),
                new StructMember(@"CodeId", factory.CreateString(20), 7, false, true, false),
                new StructMember(@"Name", factory.CreateString(80), 8, false, false, true),
                new StructMember(@"ModifierId", factory.CreateString(20), 9, false, true, false),
                new StructMember(@"Rule", factory.CreateString(80), 10, false, false, true),
                new StructMember(@"Stats", typeSupportFactory.CreateSequenceWithAccessInfo(factory, BaseStatSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647), 11, false, false, false),
            };
            // Registers the struct as extensible under its scoped name, with StatisticUnmanaged as
            // its native layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<StatisticUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.EXTENSIBLE_EXTENSIBILITY)
                    .WithName("DradeZa::Feed::ServiceContract::Statistic")
                    .AddMembers(structMembers));
        }
    }

    public struct StatisticUnmanaged : INativeTopicType<Statistic>
    {
        #region Members
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString TournamentNodeId;
        private NativeString TeamId;
        private NativeString CategoryId;
        /// <summary>
        /// The enum is stored directly and needs no allocation or release, which is why Destroy
        /// leaves it alone.
        /// </summary>
        private StatisticTypeIdKind TypeId;
        private NativeString CodeId;
        /// <summary>
        /// Name and Rule are optional strings, read and written through the Optional conversions.
        /// </summary>
        private NativeString Name;
        private NativeString ModifierId;
        private NativeString Rule;
        private NativeSeq Stats;
        #endregion

        #region Methods
        /// <summary>
        /// Name and Rule are freed here regardless of optionalsOnly, because they are optionals.
        /// The five non-optional key strings are freed only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy(optionalsOnly);
            this.Name.Destroy();
            this.Rule.Destroy();
            this.Stats.Destroy<BaseStat, BaseStatUnmanaged>(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            this.TournamentNodeId.Destroy();
            this.TeamId.Destroy();
            this.CategoryId.Destroy();
            this.CodeId.Destroy();
            this.ModifierId.Destroy();
        }

        public void FromNative(Statistic sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = this.TournamentNodeId.FromNative();
            sample.TeamId = this.TeamId.FromNative();
            sample.CategoryId = this.CategoryId.FromNative();
            // The enum key is copied as a value, the same way ToNative stores it.
            sample.TypeId = this.TypeId;
            sample.CodeId = this.CodeId.FromNative();
            sample.ModifierId = this.ModifierId.FromNative();

            if (keysOnly)
            {
                return;
            }

            this.Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            this.TimeCode.FromNative(sample.TimeCode, keysOnly);
            // The optional strings are filled through FromNativeOptional and are read only on a
            // full pass.
            sample.Name = this.Name.FromNativeOptional();
            sample.Rule = this.Rule.FromNativeOptional();
            this.Stats.FromNative<BaseStat, BaseStatUnmanaged>(sample.Stats, false);
        }

        /// <summary>
        /// Name and Rule are not prepared here; the optional string calls in ToNative and
        /// FromNative deal with them. TypeId starts as UNDEFINED so that an unwritten sample has a
        /// defined enum value.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            this.TimeCode.Initialize(allocatePointers, allocateMemory);
            this.TournamentNodeId.Initialize(80, allocateMemory);
            this.TeamId.Initialize(40, allocateMemory);
            this.CategoryId.Initialize(20, allocateMemory);
            this.TypeId = StatisticTypeIdKind.UNDEFINED;
            this.CodeId.Initialize(20, allocateMemory);
            this.ModifierId.Initialize(20, allocateMemory);
            this.Stats.Initialize<BaseStat, BaseStatUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        /// <summary>
        /// Keys are validated and written in declaration order. For example, a null CodeId throws
        /// after TournamentNodeId, TeamId, CategoryId and TypeId are already stored.
        /// </summary>
        public void ToNative(Statistic sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.TournamentNodeId),
                    "Non-optional string TournamentNodeId cannot be null.");
            }
            this.TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.TeamId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.TeamId),
                    "Non-optional string TeamId cannot be null.");
            }
            this.TeamId.ToNative(sample.TeamId, 40);
            if (sample.CategoryId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.CategoryId),
                    "Non-optional string CategoryId cannot be null.");
            }
            this.CategoryId.ToNative(sample.CategoryId, 20);
            // The enum is not checked for null because it is a value type.
            this.TypeId = sample.TypeId;
            if (sample.CodeId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.CodeId),
                    "Non-optional string CodeId cannot be null.");
            }
            this.CodeId.ToNative(sample.CodeId, 20);
            if (sample.ModifierId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.ModifierId),
                    "Non-optional string ModifierId cannot be null.");
            }
            this.ModifierId.ToNative(sample.ModifierId, 20);

            // A keys-only write stops here, so Name, Rule, Stats and the nested structs keep their
            // previous native contents.
            if (keysOnly)
            {
                return;
            }

            this.Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            this.TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Optional strings take ToNativeOptional with bound 80 and are not checked for null,
            // unlike the keys.
            this.Name.ToNativeOptional(sample.Name, 80);
            this.Rule.ToNativeOptional(sample.Rule, 80);
            // Each BaseStat is converted through BaseStatUnmanaged.
            this.Stats.ToNative<BaseStat, BaseStatUnmanaged>(sample.Stats, false);
        }
        #endregion
    }
}
