/*
 * Holds the fixed keys, ids, descriptions and lookup tables that the importer compares against or
 * writes out, grouped into nested classes by topic. Most members are const strings, whose values
 * are copied into every assembly that references them, so changing one means rebuilding those
 * callers. GroupFromRscBuilder reads Groups and Phase to classify RSC codes, and ImportCategory
 * uses CodesKeys.DESCRIPTION to tag a category's description. The Presenter and Dictionaries
 * tables turn numeric medal positions into names. Values keep their mixed casing exactly as
 * written, and Phase.VICTORY is the only one shown compared ignoring case.
 */
using System.Collections.Generic;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions
{
    /// <summary>
    /// Abstract with a protected constructor, so it can't be created directly. Its members are
    /// reached through the type name, and a derived class may add further nested groups.
    /// </summary>
    public abstract class Constants
    {
        protected Constants() { }

        /// <summary>
        /// DESCRIPTION is the key ImportCategory attaches to a category's description. Several
        /// values here, such as HIGHLIGHT, ROLE and PARTICIPATION, also appear in BiographyKeys,
        /// and RESULT matches ResultTypes.TYPE, so equal strings from different classes compare
        /// equal.
        /// </summary>
        public abstract class CodesKeys
        {
            //Base
            public const string FOP = "FOP";
            /// <summary>
            /// Same text as the MEDAL key of Presenter.Presenters and the MEDAL sub-type of its
            /// triplet.
            /// </summary>
            public const string MEDAL = "MEDAL";
            public const string DESCRIPTION = "DESCRIPTION";
            public const string DURATION = "DURATION";
            public const string EVENTUNIT = "EVENTUNIT";
            public const string ENTRY = "ENTRY";
            public const string FLAGBEARER = "FLAGBEARER";
            public const string FUNCTION = "FUNCTION";
            public const string GUIDE = "GUIDE";
            public const string HIGHLIGHT = "HIGHLIGHT";
            public const string LEADIN = "LEADIN";
            public const string MARCHING_ORDER = "MARCHING_ORDER";
            public const string ROLE = "ROLE";
            public const string TYPE = "TYPE";
            public const string ORDER = "ORDER";
            public const string SCHEDULE = "SCHEDULE";
            public const string CLUB_NAME = "CLUB_NAME";
            public const string FUNCTION_CATEGORY = "FUNCTION_CATEGORY";
            public const string NOTE = "NOTE";
            public const string SEQ = "SEQ";
            public const string DISCIPLINE = "DISCIPLINE";
            public const string SOURCE = "SOURCE";
            public const string PARTICIPATION = "PARTICIPATION";
            public const string HIDE_UNITNUM = "HIDE_UNITNUM";

            //News
            public const string SUMMARY = "SUMMARY";
            public const string SUBTITLE = "SUBTITLE";
            public const string ISSUEDBY = "ISSUEDBY";
            public const string SIGNEDBY = "SIGNEDBY";
            public const string AFFECTS = "AFFECTS";

            //Medal
            public const string RESULT = "RESULT";
            public const string OTHER = "OTHER";

            //States
            public const string SUNRISE = "SUNRISE";
            public const string SUNSET = "SUNSET";
            public const string LIGHTNING = "LIGHTNING";
        }

        /// <summary>
        /// FIRST_NAME is mixed case while PRESENTERNAME is upper case, so don't bring one in line
        /// with the other without checking how each key is compared.
        /// </summary>
        public abstract class NamesKeys
        {
            public const string FIRST_NAME = "FirstName";
            public const string PRESENTERNAME = "PRESENTERNAME";
        }

        public abstract class NameTypes
        {
            public const string LONG = "LONG";
            public const string SHORT = "SHORT";
        }


        /// <summary>
        /// Mixes casing styles: personal-data keys such as Birthdate and PlaceofBirth are
        /// Pascal-like with a lower-case of, while the rest are upper case.
        /// </summary>
        public abstract class BiographyKeys
        {
            public const string BIRTHDATE = "Birthdate";
            public const string HEIGHT = "Height";
            public const string WEIGHT = "Weight";
            public const string PLACE_OF_BIRTH = "PlaceofBirth";
            public const string COUNTRY_OF_BIRTH = "CountryofBirth";
            public const string PLACE_OF_RESIDENCE = "PlaceofResidence";
            public const string COUNTRY_OF_RESIDENCE = "CountryofResidence";
            public const string NATIONALITY = "Nationality";
            public const string OLYMPIC_SOLIDARITY = "OLYMPICSOLIDARITY";
            public const string IF_ID = "IFID";
            public const string CHIGHLIGHT = "CHIGHLIGHT";
            public const string GINTEREST = "GINTEREST";
            public const string SOCIALMEDIA = "SOCIALMEDIA";
            public const string COMPETITION = "COMPETITION";
            public const string HIGHLIGHT = "HIGHLIGHT";
            public const string ROLE = "ROLE";
            public const string PASSPORT = "PASSPORT";
            public const string SIRE = "SIRE";
            public const string GROOM = "GROOM";
            public const string OWNER = "OWNER";
            public const string NUM = "NUM";
            public const string ANTHEM = "ANTHEM";
            public const string OFFICIALS = "OFFICIALS";
            public const string PARTICIPATION = "PARTICIPATION";
            public const string MEMBERSHIP = "MEMBERSHIP";

            /// <summary>
            /// Nested one level deeper, so these keys are reached as
            /// Constants.BiographyKeys.Horse.FEI_NUM and never clash with the outer names.
            /// </summary>
            public abstract class Horse
            {
                public const string FEI_NUM = "FEI_NUM";
                public const string HORSE_NUM = "HORSE_NUM";
                public const string COUNTRY_BIRTH = "COUNTRY_BIRTH";
            }
        }

        public abstract class BiographyTypes
        {
            public const string CEREMONY = "CEREMONY";
            public const string FIRST = "FIRST";
            public const string SECOND = "SECOND";
            public const string FEI = "FEI";
            public const string HORSE = "HORSE";
        }

        public abstract class DescriptionPatterns
        {
            /// <summary>
            /// Only this pattern has a {0} placeholder for string.Format. Formatting it with
            /// Medals.GOLD_TEXT gives Unit, where the gold medal is awarded. The other patterns are
            /// plain text and come out unchanged if formatted.
            /// </summary>
            public const string CATEGORY_MEDAL_UNIT_DESCRIPTION = "Unit, where the {0} medal is awarded";
            public const string CATEGORY_TYPE_MEDAL_UNIT_DESCRIPTION = "Unit, where a medal is awarded";
            public const string GEN_PARA_CLASS_DESCRIPTION = "General Para Class";
            public const string GEN_TOURNAMENT_NODE_GROUP_DESCRIPTION = "General Tournament Grouping like Training, Medal, Draw, etc.";
        }

        public abstract class CategoryTypeIds
        {
            public const string SESSION = "SESSION";
            /// <summary>
            /// The value has no underscore, unlike the member name.
            /// </summary>
            public const string MEDAL_UNIT = "MEDALUNIT";
            public const string BREED = "BREED";
            public const string COLOR = "COLOR";
            public const string GENDER = "GENDER";
            public const string GEN_TOURNAMENTNODE_GROUP = "GEN_TOURNAMENTNODE_GROUP";
            public const string GEN_COMP_TYPES = "GEN_COMP_TYPES";
            public const string GEN_PARA_CLASS = "GEN_PARA_CLASS";
            public const string GEN_PARTIC_TYPES = "GEN_PARTIC_TYPES";
            public const string GEN_TEAM_TYPES = "GEN_TEAM_TYPES";
            public const string GEN_PHASE_TYPES = "GEN_PHASE_TYPES";
            public const string GEN_COMP_FORMAT_TYPES = "GEN_COMP_FORMAT_TYPES";
            public const string GEN_PROGRESSION_TYPES = "GEN_PROGRESSION_TYPES";
        }


        /// <summary>
        /// Splits a status id from its readable description, and the two UNKNOWN members pair up by
        /// name.
        /// </summary>
        public abstract class NodeStatus
        {
            protected NodeStatus() { }

            public abstract class Ids
            {
                public const string UNKNOWN = "UNKNOWN";
            }

            public abstract class Descriptions
            {
                public const string UNKNOWN = "Currently unknown";
            }
        }

        /// <summary>
        /// Ids mix casing: TOURNAMENT and EDITION are Pascal case while SUBUNIT is upper case.
        /// Ids.SUBUNIT, Descriptions.SUBUNIT and Groups.SUBUNIT all hold the same text.
        /// </summary>
        public abstract class NodeTypes
        {
            protected NodeTypes() { }

            public abstract class Ids
            {
                public const string TOURNAMENT = "Tournament";
                public const string EDITION = "Edition";
                public const string SUBUNIT = "SUBUNIT";
            }

            public abstract class Descriptions
            {
                public const string SUBUNIT = "SUBUNIT";
            }
        }

        /// <summary>
        /// TYPE holds RESULT, the same text as CodesKeys.RESULT.
        /// </summary>
        public abstract class ResultTypes
        {
            public const string TYPE = "RESULT";
        }

        /// <summary>
        /// The four codes listed in the ESL comment are the values of ParticipantStatus.
        /// </summary>
        public abstract class ResultDetailCodes
        {
            public const string ESL = "ESL"; // Entry Status List (ENT/CNF/HIS/NPR)
        }

        public abstract class ResultDetailTypes
        {
            public const string COMPETITOR = "COMPETITOR";
            public const string RESULTS = "RESULTS";
            public const string CLUB = "CLUB";
            public const string COACH = "COACH";
        }

        /// <summary>
        /// GroupFromRscBuilder returns SUBUNIT, EVENT_UNIT, MEDALS or PHASE from here. UNIT and
        /// SUBUNIT are upper case, while most other groups are Pascal case.
        /// </summary>
        public abstract class Groups
        {
            public const string SPORT = "Sport";
            public const string DISCIPLINE = "Discipline";
            public const string UNIT = "UNIT";
            public const string VENUE = "Venue";
            public const string DRAW = "Draw";
            public const string SESSION = "Session";
            public const string GENDER = "Gender";
            public const string EVENT = "Event";
            public const string PHASE = "Phase";
            public const string EVENT_UNIT = "EventUnit";
            public const string MEDALS = "Medals";
            public const string SUBUNIT = "SUBUNIT";

            // State work group
            public const string SEA_STATE = "@SeaState";
            public const string WEATHER_POINT = "@WeatherPoint";

            /// <summary>
            /// Like the state work groups above, this value starts with @, which is part of the
            /// string itself.
            /// </summary>
            public const string TEAM_TYPE = "@TeamType";
        }

        /// <summary>
        /// Inside this class the simple name Medals resolves to the dictionary field below, not to
        /// Constants.Medals, so the medal constants must be written with the Constants prefix here.
        /// </summary>
        public abstract class Presenter
        {
            protected Presenter() { }

            /// <summary>
            /// Each key is the same text as its triplet's SubType. A lookup on FLOWER returns
            /// SubType FLOWER, RoleId FLOWER_PRESENTER and Name Flower Presenter. The dictionary
            /// uses the default string comparer, so keys are case-sensitive.
            /// </summary>
            public static readonly Dictionary<string, Triplet> Presenters =
                new Dictionary<string, Triplet>
                {
                    { "ACCOMPANY", new Triplet("ACCOMPANY", "ACCOMPANY_PRESENTER", "Accompany by") },
                    { "FLOWER", new Triplet("FLOWER", "FLOWER_PRESENTER", "Flower Presenter") },
                    { "MASCOT", new Triplet("MASCOT", "MASCOT_PRESENTER", "Mascot Presenter") },
                    { "MEDAL", new Triplet("MEDAL", "MEDAL_PRESENTER", "Medal Presenter") }
                };

            /// <summary>
            /// Maps a medal position to a presenter label: 0 gives ALL, and 1 to 3 give GOLD,
            /// SILVER and BRONZE. Any other number has no entry, so the indexer throws
            /// KeyNotFoundException while TryGetValue returns false.
            /// </summary>
            public static readonly Dictionary<int, string> Medals =
                new Dictionary<int, string>
                {
                    { 0, "ALL" },
                    { 1, "GOLD" },
                    { 2, "SILVER" },
                    { 3, "BRONZE" }
                };

            /// <summary>
            /// A mutable struct with public fields, so reading one from Presenters gives a copy.
            /// Changing a field of that copy leaves the stored entry as it was, and updating the
            /// stored entry needs the whole value written back.
            /// </summary>
            public struct Triplet
            {
                public string SubType;
                public string RoleId;
                public string Name;

                public Triplet(string subType, string roleId, string name)
                {
                    SubType = subType;
                    RoleId = roleId;
                    Name = name;
                }
            }
        }

        /// <summary>
        /// GroupFromRscBuilder compares VICTORY with the phase partition ignoring case, and a match
        /// turns an event-unit code into the Medals group.
        /// </summary>
        public abstract class Phase
        {
            public const string VICTORY = "VICT";
        }

        public abstract class OrganizationTypeIds
        {
            public const string NOC = "NOC";
            public const string NOC_DESCRIPTION = "National Olympic Committee";
            public const string IF = "IF";
            public const string IF_DESCRIPTION = "International Federation";
            public const string NPC = "NPC";
            public const string NPC_DESCRIPTION = "National Paralympic Committee";
        }

        public abstract class Rank
        {
            public const string TOTAL_RANK = "TOTAL_RANK";
            public const string TOTAL_RANK_SORT = "TOTAL_RANK_SORT";
            public const string TOTAL_RANK_EQUAL = "TOTAL_RANK_EQUAL";
        }

        public abstract class RSC
        {
            /// <summary>
            /// Declared as a char rather than a string, so it fits where single characters are
            /// expected, such as character comparisons or padding.
            /// </summary>
            public const char FILL_CHAR = '-';
        }

        /// <summary>
        /// HISTORIC is the single letter H, not the HIS code held by ParticipantStatus.HISTORICAL.
        /// </summary>
        public abstract class Flags
        {
            public const string SPORT = "Sport";

            // History
            public const string HISTORIC = "H";
        }

        /// <summary>
        /// Holds two forms per medal: upper-case codes such as GOLDMEDAL, which
        /// Dictionaries.MedalTypes returns, and lower-case texts such as gold. UNDEFINED is lower
        /// case and is what MedalTypes gives for UnitMedalType.Item0.
        /// </summary>
        public abstract class Medals
        {
            public const string UNDEFINED = "undefined";
            public const string GOLD_MEDAL = "GOLDMEDAL";
            public const string SILVER_MEDAL = "SILVERMEDAL";
            public const string BRONZE_MEDAL = "BRONZEMEDAL";
            public const string GOLD_TEXT = "gold";
            public const string SILVER_TEXT = "silver";
            public const string BRONZE_TEXT = "bronze";
        }

        public abstract class MainFunctions
        {
            public const string ATHLETE = "AA01";
            public const string GUIDE = "AB01";
        }

        public abstract class ParticipantFunctions
        {
            /// <summary>
            /// This ATHLETE is the word ATHLETE, while MainFunctions.ATHLETE is the code AA01, so
            /// the two constants are not interchangeable.
            /// </summary>
            public const string ATHLETE = "ATHLETE";
            public const string TEAM = "TEAM";
        }

        public abstract class Achievements
        {
            //Achievements
            public const string ACHIEVEMENT = "ACHIEVEMENT";
        }

        /// <summary>
        /// Only the yes form, the single letter Y, is defined.
        /// </summary>
        public abstract class Truthness
        {
            public const string YES = "Y";
        }

        /// <summary>
        /// TYPE_SUBSTITUTE holds ENTRY, the same text as CodesKeys.ENTRY, while CODE_SUBSTITUTE
        /// holds SUBSTITUTE.
        /// </summary>
        public abstract class EventEntry
        {
            public const string CODE_SUBSTITUTE = "SUBSTITUTE";
            public const string TYPE_SUBSTITUTE = "ENTRY";
        }

        public abstract class Dictionaries
        {
            protected Dictionaries() { }

            /// <summary>
            /// Turns a UnitMedalType into a medal code from Constants.Medals, with Item0 giving
            /// undefined.
            /// </summary>
            public static IReadOnlyDictionary<UnitMedalType, string> MedalTypes =
                new Dictionary<UnitMedalType, string>
                {
                    { UnitMedalType.Item0, Medals.UNDEFINED },
                    { UnitMedalType.Item1, Medals.GOLD_MEDAL },
                    { UnitMedalType.Item2, Medals.SILVER_MEDAL },
                    { UnitMedalType.Item3, Medals.BRONZE_MEDAL }
                };

            /// <summary>
            /// Turns a number into a UnitMedalType. Chained with MedalTypes, 2 gives Item2 and then
            /// SILVERMEDAL. Here 0 leads to undefined, whereas Presenter.Medals reads 0 as ALL, so
            /// the two tables give the same number different meanings.
            /// </summary>
            public static IReadOnlyDictionary<int, UnitMedalType> MedalTypesMap =
                new Dictionary<int, UnitMedalType>
                {
                    {0, UnitMedalType.Item0},
                    {1, UnitMedalType.Item1},
                    {2, UnitMedalType.Item2},
                    {3, UnitMedalType.Item3}
                };
        }

        public abstract class Discipline
        {
            public const string GENERAL = "GEN";
        }

        public abstract class Species
        {
            public const string HORSE = "HORSE";
        }

        public abstract class WeatherConditions
        {
            public const string SKY = "SKY";
            public const string SNOW = "SNOW";
        }

        /// <summary>
        /// Channel codes differ from the names in FileImportMessages: PIC here sits beside DT_PIC,
        /// which is Picture.
        /// </summary>
        public abstract class FileImportChannels
        {
            public const string PIC = "PIC";
            public const string IMAGE = "IMAGE";
            public const string PDF = "PDF";
            public const string BIO = "BIO";
        }
        public abstract class FileImportMessages
        {
            public const string DT_BIO_HORSE = "BioHorse";
            public const string DT_BIO_PARTICIPANT = "BioParticipant";
            public const string DT_BIO_TEAM = "BioTeam";
            public const string DT_BIO_NOC = "BioNoc";


            public const string DT_PDF = "PDF";
            public const string DT_PIC = "Picture";
            public const string DT_IMAGE = "Image";
        }
        /// <summary>
        /// Pascal-case meta keys, except RSC, which is upper case.
        /// </summary>
        public abstract class FileImportMetaKeys
        {
            public const string RESULTS = "Results";
            public const string CONTENTDESCRIPTION = "ContentDescription";
            public const string CONTENTTITLE = "ContentTitle";
            public const string COPYRIGHTUSAGE = "CopyrightUsage";
            public const string COPYRIGHTNOTICE = "CopyrightNotice";
            public const string COPYRIGHT = "Copyright";
            public const string ID = "Id";
            public const string PARTICIPANTID = "ParticipantId";
            public const string TEAMID = "TeamId";
            public const string ORGANIZATIONID = "OrganizationId";
            public const string ANIMALID = "AnimalId";
            public const string RSC = "RSC";
            public const string VERSION = "Version";
            public const string REVISION = "Revision";
            public const string FILETYPE = "FileType";
            public const string CONTENTTYPE = "ContentType";
            public const string RESULTSTATUS = "ResultStatus";
            public const string LANGUAGE = "Language";
        }

        public abstract class ParticipantStatus
        {
            public const string CONFIRMED = "CNF";
            public const string ENTERED = "ENT";
            public const string HISTORICAL = "HIS";
            public const string NOT_PARTICIPATING = "NPR";
        }
    }
}
