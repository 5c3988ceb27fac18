/*
 * Defines the enum types of the feed's service contract as dynamic types and wraps each one in an
 * enum type plugin for the data bus. Every class repeats one pattern: its constructor calls its
 * own static CreateDynamicType with false. That method fetches a type factory from
 * ServiceEnvironment.Instance and drives the factory's fluent enum builder through a scoped name,
 * a run of literals with explicit ordinals, appendable extensibility and Create. The classes share
 * no state with each other; their only common dependency is the service environment, which each
 * build reaches at call time. The same literal names recur across enums with different ordinals,
 * so values can cross between these types only by literal name, never as raw numbers.
 */
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin that registers the enum from CreateDynamicType with the data bus. Every plugin
    /// in this file builds its type in the same way, and each keeps UNDEFINED at 0 as its first
    /// literal.
    /// </summary>
    internal class BaseDetailedResultParticipantTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Passes false, so the type that backs the plugin comes from the factory chosen by
        /// GetTypeFactory(false). Callers of CreateDynamicType() get the public factory by default
        /// instead.
        /// </summary>
        public BaseDetailedResultParticipantTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds a fresh DynamicType on each call. The isPublic flag only selects which factory
        /// builds it, and the members stay the same either way.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory is looked up on every call and not held anywhere, so the environment
            // behind ServiceEnvironment.Instance must already be set up when any plugin is
            // constructed. The constructor evaluates this method as the base-constructor argument,
            // so this lookup runs before the base constructor.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // The ordinals here are the wire values, so a member may only be added at the end with
            // the next number (5). Renumbering or reordering would make peers built from the older
            // definition read different literals. Appendable extensibility accepts a longer enum
            // from a newer peer, but it does not reconcile a changed ordinal.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseDetailedResultParticipantTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "ATHLETE",
                        1))
                    .AddMember(new EnumMember(
                        "TEAM",
                        2))
                    .AddMember(new EnumMember(
                        "TEAMOFFICIAL",
                        3))
                    .AddMember(new EnumMember(
                        "GUIDE",
                        4))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the team-members variant of the detailed-result participant kind. Its
    /// literals and ordinals mirror BaseDetailedResultParticipantTypeKind, so a change to one does
    /// not carry over to the other.
    /// </summary>
    internal class BaseTeamMembersDetailedResultParticipantTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// The type is built while the base-constructor argument is evaluated, so an exception from
        /// the factory or the builder leaves no plugin object behind.
        /// </summary>
        public BaseTeamMembersDetailedResultParticipantTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// This builds a separate type with its own scoped name, even though its member list
        /// matches the base detailed-result kind literal for literal. A call with no argument gets
        /// the public factory, not the one the constructor uses.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // No field on the plugin caches the factory or the built type, so each call repeats
            // the whole lookup and build.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // GUIDE is 4 both here and in BaseDetailedResultParticipantTypeKind, so a raw ordinal
            // copied between the two types currently keeps its literal. If a literal is appended
            // to only one of them, that no longer holds: a new 5 in one type would have no literal
            // in the other.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseTeamMembersDetailedResultParticipantTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "ATHLETE",
                        1))
                    .AddMember(new EnumMember(
                        "TEAM",
                        2))
                    .AddMember(new EnumMember(
                        "TEAMOFFICIAL",
                        3))
                    .AddMember(new EnumMember(
                        "GUIDE",
                        4))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the surface or medium a temperature was taken from.
    /// </summary>
    internal class BaseTemperatureCodeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Constructing a second instance builds a second DynamicType, because CreateDynamicType
        /// keeps nothing between calls.
        /// </summary>
        public BaseTemperatureCodeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Create at the end of the chain turns the builder into the returned DynamicType.
        /// WithExtensibility comes just before it, so the type is already appendable when it is
        /// created.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // Ordinals run 0 through 6, so the next appended literal takes 7. A raw 3 read through
            // this type is SNOW and a raw 6 is WBGT; both values are positions in this list and
            // mean nothing in any other enum here.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseTemperatureCodeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "AIR",
                        1))
                    .AddMember(new EnumMember(
                        "ICE",
                        2))
                    .AddMember(new EnumMember(
                        "SNOW",
                        3))
                    .AddMember(new EnumMember(
                        "WATER",
                        4))
                    .AddMember(new EnumMember(
                        "SAND",
                        5))
                    .AddMember(new EnumMember(
                        "WBGT",
                        6))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the temperature unit attached to a reading.
    /// </summary>
    internal class BaseTemperatureUnitKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Same construction path as the other plugins; the type uses the factory chosen by
        /// GetTypeFactory(false).
        /// </summary>
        public BaseTemperatureUnitKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Reached through the same environment chain as every plugin here, so all of them
            // depend on ServiceEnvironment.Instance.Internal being available at construction time.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // Only C (1) and F (2) follow UNDEFINED, so a reader of this version can decode
            // exactly three values; the next appended literal takes 3. A value of 0 and the
            // literal UNDEFINED are the same thing on the wire, so a unit left at zero reads back
            // as UNDEFINED.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseTemperatureUnitKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "C",
                        1))
                    .AddMember(new EnumMember(
                        "F",
                        2))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the uniform part code.
    /// </summary>
    internal class BaseUniformPartCodeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Builds its type through the non-public factory, like every constructor here.
        /// </summary>
        public BaseUniformPartCodeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // The ordinals are plain positions, not bit flags. UNIFORM is 1, SHORTS 2 and SOCKS 3,
            // and a single value holds only one of them; 1 | 2 gives 3, which reads as SOCKS, not
            // as "uniform and shorts". The next appended literal takes 4.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseUniformPartCodeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "UNIFORM",
                        1))
                    .AddMember(new EnumMember(
                        "SHORTS",
                        2))
                    .AddMember(new EnumMember(
                        "SOCKS",
                        3))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for which persons a uniform part applies to.
    /// </summary>
    internal class BaseUniformPartPersonKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// The type is created before the base constructor runs; a failing factory lookup throws
        /// from here.
        /// </summary>
        public BaseUniformPartPersonKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// The member list is fixed in code, so the only input to this method is the isPublic flag,
        /// which selects the factory and nothing else.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // ALL is a literal of its own at 1, not a union of the others. FIELD (2) and
            // GOALKEEPER (3) are sequential numbers, not flags, so 2 | 3 gives 3, which is just
            // GOALKEEPER. The next appended literal takes 5.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseUniformPartPersonKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "ALL",
                        1))
                    .AddMember(new EnumMember(
                        "FIELD",
                        2))
                    .AddMember(new EnumMember(
                        "GOALKEEPER",
                        3))
                    .AddMember(new EnumMember(
                        "REFEREE",
                        4))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the X-of-Y status kind. It holds sixteen ordinals, 0 through 15.
    /// </summary>
    internal class BaseXOfYStatusKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Same construction path as the other enum plugins: CreateDynamicType(false) is evaluated
        /// as the base-constructor argument.
        /// </summary>
        public BaseXOfYStatusKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // A factory from GetTypeFactory(true) and one from GetTypeFactory(false) are separate
            // objects here, so the two flag values can yield two DynamicType instances with the
            // same name and members.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // The last three literals, CORRECTION (13), MODIFICATION (14) and DELETION (15), sit
            // after the publication states, so the next appended literal takes 16. UNOFFICIAL is 5
            // and OFFICIAL is 6 here, but 14 and 18 in TournamentNodeStatusKind, so a status can
            // be carried over to a node status only by literal name.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BaseXOfYStatusKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "STARTLIST",
                        1))
                    .AddMember(new EnumMember(
                        "LIVE",
                        2))
                    .AddMember(new EnumMember(
                        "INTERMEDIATE",
                        3))
                    .AddMember(new EnumMember(
                        "UNCONFIRMED",
                        4))
                    .AddMember(new EnumMember(
                        "UNOFFICIAL",
                        5))
                    .AddMember(new EnumMember(
                        "OFFICIAL",
                        6))
                    .AddMember(new EnumMember(
                        "PARTIAL",
                        7))
                    .AddMember(new EnumMember(
                        "PROTESTED",
                        8))
                    .AddMember(new EnumMember(
                        "PROVISIONAL",
                        9))
                    .AddMember(new EnumMember(
                        "PROJECTED",
                        10))
                    .AddMember(new EnumMember(
                        "NOTPRESELECTED",
                        11))
                    .AddMember(new EnumMember(
                        "PRESELECTED",
                        12))
                    .AddMember(new EnumMember(
                        "CORRECTION",
                        13))
                    .AddMember(new EnumMember(
                        "MODIFICATION",
                        14))
                    .AddMember(new EnumMember(
                        "DELETION",
                        15))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the binary payload format kind.
    /// </summary>
    internal class BinaryPayloadTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Construction builds the type through the non-public factory.
        /// </summary>
        public BinaryPayloadTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Returns a new DynamicType on each call; callers that need one shared type instance must
        /// keep the result themselves.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // PDF is 1, JPG 2 and PNG 3; the next appended literal takes 4. These ordinals are
            // only labels in this type: nothing in the builder ties them to file contents, so the
            // value travels as the chosen number and nothing more.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::BinaryPayloadTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "PDF",
                        1))
                    .AddMember(new EnumMember(
                        "JPG",
                        2))
                    .AddMember(new EnumMember(
                        "PNG",
                        3))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the cup type id.
    /// </summary>
    internal class CupTypeIdKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// The type comes from the factory selected with false, the same as for every plugin here.
        /// </summary>
        public CupTypeIdKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // Four literals, 0 through 3; the next appended literal takes 4. CUP, ACHIEVEMENT and
            // PLACING are independent values, not a hierarchy, because the builder records nothing
            // beyond name and ordinal.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::CupTypeIdKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "CUP",
                        1))
                    .AddMember(new EnumMember(
                        "ACHIEVEMENT",
                        2))
                    .AddMember(new EnumMember(
                        "PLACING",
                        3))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the organization type, with ordinals 0 through 6.
    /// </summary>
    internal class OrganizationTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Constructing the plugin runs the full enum build once per instance.
        /// </summary>
        public OrganizationTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The type factory is resolved per call, so a plugin built after any change to the
            // environment picks up whatever factory GetTypeFactory returns at that moment.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // IF is 1, NOC 2, NPC 3, CLUB 4, UNIVERSITY 5 and OTHERAFFILIATION 6; the next
            // appended literal takes 7. The literal strings go into the type exactly as written,
            // so a reader mapping by name must match them character for character.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::OrganizationTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "IF",
                        1))
                    .AddMember(new EnumMember(
                        "NOC",
                        2))
                    .AddMember(new EnumMember(
                        "NPC",
                        3))
                    .AddMember(new EnumMember(
                        "CLUB",
                        4))
                    .AddMember(new EnumMember(
                        "UNIVERSITY",
                        5))
                    .AddMember(new EnumMember(
                        "OTHERAFFILIATION",
                        6))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for participant status. It holds thirteen ordinals, 0 through 12, and the next
    /// appended member would be 13.
    /// </summary>
    internal class ParticipantStatusKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Same construction path as the other plugins, with the type built through
        /// GetTypeFactory(false).
        /// </summary>
        public ParticipantStatusKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Like every build here, this depends on ServiceEnvironment.Instance.Internal being
            // reachable; the chain is dereferenced with no null check in this method.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // Several literals here also exist in RegistrationStatusKind at other ordinals:
            // SUSPENDED is 1 here and 8 there, DISQUALIFIED 2 against 7, ENTERED 6 against 5,
            // CONFIRMED 7 against 6 and WITHDRAWN 12 against 3. A participant status copied into a
            // registration status as a number would change meaning, for example 2 becomes RESERVE.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::ParticipantStatusKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "SUSPENDED",
                        1))
                    .AddMember(new EnumMember(
                        "DISQUALIFIED",
                        2))
                    .AddMember(new EnumMember(
                        "ACTIVE",
                        3))
                    .AddMember(new EnumMember(
                        "HISTORICAL",
                        4))
                    .AddMember(new EnumMember(
                        "CANCEL",
                        5))
                    .AddMember(new EnumMember(
                        "ENTERED",
                        6))
                    .AddMember(new EnumMember(
                        "CONFIRMED",
                        7))
                    .AddMember(new EnumMember(
                        "NOT_COMPETED",
                        8))
                    .AddMember(new EnumMember(
                        "LONG_LIST",
                        9))
                    .AddMember(new EnumMember(
                        "NOT_PARTICIPATING",
                        10))
                    .AddMember(new EnumMember(
                        "SUBSTITUTE",
                        11))
                    .AddMember(new EnumMember(
                        "WITHDRAWN",
                        12))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for participant type, with ordinals 0 through 4.
    /// </summary>
    internal class ParticipantTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Creates the type during construction through the non-public factory.
        /// </summary>
        public ParticipantTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// The member list is fixed here, and only the isPublic flag varies between calls.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // TEAM is 4 here, but 2 in BaseDetailedResultParticipantTypeKind, RegistrationTypeKind
            // and StatisticTypeIdKind. ANIMAL is 2 here and 5 in RegistrationTypeKind. A raw 4
            // moved into RegistrationTypeKind would read PRESENTER, not TEAM. The next appended
            // literal here takes 5.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::ParticipantTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "PERSON",
                        1))
                    .AddMember(new EnumMember(
                        "ANIMAL",
                        2))
                    .AddMember(new EnumMember(
                        "EQUIPMENT",
                        3))
                    .AddMember(new EnumMember(
                        "TEAM",
                        4))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for person handedness.
    /// </summary>
    internal class PersonHandednessKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// The type is built before the base constructor runs, like every plugin here.
        /// </summary>
        public PersonHandednessKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // BOTH is its own literal at 3, and this type is not declared as flags. LEFT (1) and
            // RIGHT (2) happen to OR to 3, so a bit-mask test for LEFT would also match BOTH,
            // while an equality test would not. The next appended literal takes 4.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::PersonHandednessKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "LEFT",
                        1))
                    .AddMember(new EnumMember(
                        "RIGHT",
                        2))
                    .AddMember(new EnumMember(
                        "BOTH",
                        3))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for race info status.
    /// </summary>
    internal class RaceInfoStatusKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Construction goes through CreateDynamicType(false), so a failure in the factory surfaces
        /// from this constructor.
        /// </summary>
        public RaceInfoStatusKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory lookup is repeated for each build; no instance here keeps it.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // SCHEDULED is 1 and FINISHED 3 here, but 2 and 6 in TournamentNodeStatusKind. A race
            // status copied into a node status as a number would read 1 as UNSCHEDULED and 3 as
            // GETTINGREADY. The next appended literal here takes 6.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::RaceInfoStatusKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "SCHEDULED",
                        1))
                    .AddMember(new EnumMember(
                        "STARTED",
                        2))
                    .AddMember(new EnumMember(
                        "FINISHED",
                        3))
                    .AddMember(new EnumMember(
                        "STOPPED",
                        4))
                    .AddMember(new EnumMember(
                        "OUTOFTIME",
                        5))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the registration role type id.
    /// </summary>
    internal class RegistrationRoleTypeIdKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Same construction path as the other enum plugins.
        /// </summary>
        public RegistrationRoleTypeIdKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The isPublic argument passes straight through to GetTypeFactory; this method does
            // not check or change it.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // OFFICIAL is 5 here but 3 in RegistrationTypeKind, 6 in BaseXOfYStatusKind and 18 in
            // TournamentNodeStatusKind, so the same literal name gives four different numbers
            // across these types. POSITIONGROUP (4) comes after ROLE (3), so the ordinal order
            // does not group related literals. The next appended literal takes 6.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::RegistrationRoleTypeIdKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "DISCIPLINE_FUNCTION",
                        1))
                    .AddMember(new EnumMember(
                        "POSITION",
                        2))
                    .AddMember(new EnumMember(
                        "ROLE",
                        3))
                    .AddMember(new EnumMember(
                        "POSITIONGROUP",
                        4))
                    .AddMember(new EnumMember(
                        "OFFICIAL",
                        5))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for registration status. It holds eleven ordinals, 0 through 10, and
    /// LATE_ATHLETE_REPLACEMENT is currently the last one.
    /// </summary>
    internal class RegistrationStatusKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Builds the type through the factory selected with false.
        /// </summary>
        public RegistrationStatusKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Resolved per call from the environment, with nothing cached on the plugin.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // The next appended literal takes 11. Of the literals shared with
            // ParticipantStatusKind, none has the same ordinal in both types, so numbers cannot
            // move between them. For example, WITHDRAWN is 3 here, and 3 in ParticipantStatusKind
            // is ACTIVE.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::RegistrationStatusKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "ACTIVE",
                        1))
                    .AddMember(new EnumMember(
                        "RESERVE",
                        2))
                    .AddMember(new EnumMember(
                        "WITHDRAWN",
                        3))
                    .AddMember(new EnumMember(
                        "FORFEIT",
                        4))
                    .AddMember(new EnumMember(
                        "ENTERED",
                        5))
                    .AddMember(new EnumMember(
                        "CONFIRMED",
                        6))
                    .AddMember(new EnumMember(
                        "DISQUALIFIED",
                        7))
                    .AddMember(new EnumMember(
                        "SUSPENDED",
                        8))
                    .AddMember(new EnumMember(
                        "NOT_DRESSED",
                        9))
                    .AddMember(new EnumMember(
                        "LATE_ATHLETE_REPLACEMENT",
                        10))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for registration type. It holds eight ordinals, 0 through 7.
    /// </summary>
    internal class RegistrationTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// The type is built once for each plugin instance during construction.
        /// </summary>
        public RegistrationTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Depends on the same environment chain as every plugin here; if it is not ready,
            // construction of this plugin fails.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // ATHLETE (1) and TEAM (2) line up with BaseDetailedResultParticipantTypeKind, but
            // TEAMOFFICIAL is 7 here and 3 there, and 3 here is OFFICIAL. Only the first two
            // literals therefore survive a raw copy between the two types. The next appended
            // literal here takes 8.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::RegistrationTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "ATHLETE",
                        1))
                    .AddMember(new EnumMember(
                        "TEAM",
                        2))
                    .AddMember(new EnumMember(
                        "OFFICIAL",
                        3))
                    .AddMember(new EnumMember(
                        "PRESENTER",
                        4))
                    .AddMember(new EnumMember(
                        "ANIMAL",
                        5))
                    .AddMember(new EnumMember(
                        "FORERUNNER",
                        6))
                    .AddMember(new EnumMember(
                        "TEAMOFFICIAL",
                        7))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the relation-level node kind. It covers only UNDEFINED, HIERARCHY and
    /// SESSION, and its ordinals are independent of TournamentNodeTypeKind.
    /// </summary>
    internal class Rel_TournamentNode_TournamentNodeTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Creates its type through the non-public factory, like every constructor here.
        /// </summary>
        public Rel_TournamentNode_TournamentNodeTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Fetched per call, with no caching here, so each construction repeats the lookup.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // SESSION is 2 here but 12 in TournamentNodeTypeKind, and 2 there is SEASON. A
            // relation kind copied into a node type as a number would turn SESSION into SEASON,
            // and HIERARCHY (1) into TOURNAMENT. The next appended literal here takes 3.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_TournamentNodeTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "HIERARCHY",
                        1))
                    .AddMember(new EnumMember(
                        "SESSION",
                        2))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for result type, with ordinals 0 through 7.
    /// </summary>
    internal class ResultTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Same construction path as the other enum plugins.
        /// </summary>
        public ResultTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory is chosen per call by the flag, so the plugin and a default-argument
            // caller use different factories.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // PHASE is 6 here and 7 in TournamentNodeTypeKind, so a result type and a node type
            // with the same name still differ by number. Ordinals run 0 through 7, and the next
            // appended literal takes 8.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::ResultTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "RESULT",
                        1))
                    .AddMember(new EnumMember(
                        "POOLSTANDING",
                        2))
                    .AddMember(new EnumMember(
                        "CUMULATIVE",
                        3))
                    .AddMember(new EnumMember(
                        "RANKING",
                        4))
                    .AddMember(new EnumMember(
                        "ADVANCE",
                        5))
                    .AddMember(new EnumMember(
                        "PHASE",
                        6))
                    .AddMember(new EnumMember(
                        "MEDAL",
                        7))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for the statistic type id.
    /// </summary>
    internal class StatisticTypeIdKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// The type is built before the base constructor runs; an exception from the build
        /// propagates from here.
        /// </summary>
        public StatisticTypeIdKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Like every build here, this reads ServiceEnvironment.Instance.Internal at call time.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // EVENT is 1 here and 6 in TournamentNodeTypeKind. TEAM is 2, which matches
            // RegistrationTypeKind and BaseDetailedResultParticipantTypeKind but not
            // ParticipantTypeKind, where it is 4. The next appended literal here takes 4.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::StatisticTypeIdKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "EVENT",
                        1))
                    .AddMember(new EnumMember(
                        "TEAM",
                        2))
                    .AddMember(new EnumMember(
                        "INDIVIDUAL",
                        3))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for tournament node status. It holds nineteen ordinals, 0 through 18.
    /// </summary>
    internal class TournamentNodeStatusKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Construction builds the type through the factory selected with false.
        /// </summary>
        public TournamentNodeStatusKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The lookup repeats for each call; nothing on the plugin keeps the factory.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // UNOFFICIAL (14) and INOFFICIAL (17) are separate literals with separate wire values,
            // so a mapping by name must keep them apart. FINAL (15) and OFFICIAL (18) are likewise
            // distinct. Ordinals run 0 through 18, and the next appended literal takes 19.
            // SCHEDULED (2) and FINISHED (6) do not match RaceInfoStatusKind.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::TournamentNodeStatusKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "UNSCHEDULED",
                        1))
                    .AddMember(new EnumMember(
                        "SCHEDULED",
                        2))
                    .AddMember(new EnumMember(
                        "GETTINGREADY",
                        3))
                    .AddMember(new EnumMember(
                        "RUNNING",
                        4))
                    .AddMember(new EnumMember(
                        "SCHEDULEDBREAK",
                        5))
                    .AddMember(new EnumMember(
                        "FINISHED",
                        6))
                    .AddMember(new EnumMember(
                        "DELAYED",
                        7))
                    .AddMember(new EnumMember(
                        "INTERRUPTED",
                        8))
                    .AddMember(new EnumMember(
                        "CANCELLED",
                        9))
                    .AddMember(new EnumMember(
                        "POSTPONED",
                        10))
                    .AddMember(new EnumMember(
                        "RESCHEDULED",
                        11))
                    .AddMember(new EnumMember(
                        "WAITING",
                        12))
                    .AddMember(new EnumMember(
                        "SHORTENED",
                        13))
                    .AddMember(new EnumMember(
                        "UNOFFICIAL",
                        14))
                    .AddMember(new EnumMember(
                        "FINAL",
                        15))
                    .AddMember(new EnumMember(
                        "INFORMAL",
                        16))
                    .AddMember(new EnumMember(
                        "INOFFICIAL",
                        17))
                    .AddMember(new EnumMember(
                        "OFFICIAL",
                        18))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Type plugin for tournament node type. It holds fourteen ordinals, 0 through 13.
    /// </summary>
    internal class TournamentNodeTypeKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// The type is created during construction through the non-public factory, like every
        /// plugin here.
        /// </summary>
        public TournamentNodeTypeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory comes from the environment on each call and is not stored.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // The levels are listed from TOURNAMENT (1) down to INTERMEDIATE (11), with SESSION
            // (12) and CEREMONY (13) after them. Ordinal order is only declaration order, so
            // comparing two node types by number says nothing the builder defines.
            // Rel_TournamentNode_TournamentNodeTypeKind reuses SESSION at 2, not 12. The next
            // appended literal here takes 14.
            return typeFactory.BuildEnum()
                    .WithName("DradeZa::Feed::ServiceContract::TournamentNodeTypeKind")
                    .AddMember(new EnumMember(
                        "UNDEFINED",
                        0))
                    .AddMember(new EnumMember(
                        "TOURNAMENT",
                        1))
                    .AddMember(new EnumMember(
                        "SEASON",
                        2))
                    .AddMember(new EnumMember(
                        "COMPETITION",
                        3))
                    .AddMember(new EnumMember(
                        "DISCIPLINE",
                        4))
                    .AddMember(new EnumMember(
                        "GENDER",
                        5))
                    .AddMember(new EnumMember(
                        "EVENT",
                        6))
                    .AddMember(new EnumMember(
                        "PHASE",
                        7))
                    .AddMember(new EnumMember(
                        "UNIT",
                        8))
                    .AddMember(new EnumMember(
                        "SUBUNIT",
                        9))
                    .AddMember(new EnumMember(
                        "PERIOD",
                        10))
                    .AddMember(new EnumMember(
                        "INTERMEDIATE",
                        11))
                    .AddMember(new EnumMember(
                        "SESSION",
                        12))
                    .AddMember(new EnumMember(
                        "CEREMONY",
                        13))
                    .WithExtensibility(ExtensibilityKind.Appendable).Create();
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation
