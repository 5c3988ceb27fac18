/*
 * Builds the feed's document-type strings from fixed parts. Each composed constant joins DT, an
 * underscore and one or more Subtype values, and a few add the private UPDATE suffix. The nested
 * Subtype class holds those parts, some further standalone names and two string arrays. Every
 * value is const, so the compiler folds each concatenation into one literal and copies it into
 * every calling assembly; changing a part reaches those callers only after they are rebuilt.
 * Several Subtype values differ from their field names, and that difference carries through to the
 * composed strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Feed.DataImport.Infrastructure.Definitions
{
    /// <summary>
    /// Abstract with a protected constructor, so it is never instantiated directly, but a derived
    /// class can inherit it and use the constants without qualification.
    /// </summary>
    public abstract class OdfConstants
    {
        /// <summary>
        /// Joins every part. Changing it would change all composed values at once; with a dash, for
        /// example, DT_ALERT would become DT-ALERT.
        /// </summary>
        private const string SEPARATOR = "_";
        /// <summary>
        /// Prefix of every composed document-type string in this class.
        /// </summary>
        private const string DT = "DT";
        /// <summary>
        /// Private, so it appears only inside composed values such as DT_PARTIC_UPDATE; Subtype has
        /// no UPDATE field of its own.
        /// </summary>
        private const string UPDATE = "UPDATE";

        /// <summary>
        /// DT + _ + ALERT gives DT_ALERT. The SuppressMessage attribute silences StyleCop rule
        /// SA1401, which otherwise flags public fields; every public constant in this class and in
        /// Subtype carries the same attribute.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_ALERT = DT + SEPARATOR + Subtype.ALERT;

        /// <summary>
        /// Resolves to DT_ACHIEVEMENT. Subtype.ACHIEVEMENT is declared further down, which is
        /// allowed because constants do not depend on declaration order.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_ACHIEVEMENT = DT + SEPARATOR + Subtype.ACHIEVEMENT;

        /// <summary>
        /// DT + _ + BIO_HOR gives DT_BIO_HOR. The underscore inside BIO_HOR belongs to the subtype
        /// value, so the result has two underscores but only one comes from SEPARATOR.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_BIO_HOR = DT + SEPARATOR + Subtype.BIO_HOR;

        /// <summary>
        /// Resolves to DT_BIO_NOC, built the same way as DT_BIO_HOR.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_BIO_NOC = DT + SEPARATOR + Subtype.BIO_NOC;

        /// <summary>
        /// Resolves to DT_BIO_PAR. Like the other BIO_ values, its subtype already contains an
        /// underscore.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_BIO_PAR = DT + SEPARATOR + Subtype.BIO_PAR;

        /// <summary>
        /// Resolves to DT_BIO_TEA.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_BIO_TEA = DT + SEPARATOR + Subtype.BIO_TEA;

        /// <summary>
        /// Resolves to DT_CODES. The code-list constants below spell out DT + SEPARATOR +
        /// Subtype.CODES themselves instead of referring to this field, so changing DT_CODES alone
        /// would not change any of them.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES = DT + SEPARATOR + Subtype.CODES;

        /// <summary>
        /// DT + _ + CODES + _ + COMPETITION_CODE gives DT_CODES_COMPETITION_CODE; every code-list
        /// constant follows this five-part pattern.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_COMPETITION_CODE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.COMPETITION_CODE;

        /// <summary>
        /// Resolves to DT_CODES_COUNTRY.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_COUNTRY = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.COUNTRY;

        /// <summary>
        /// Resolves to DT_CODES_DISCIPLINE. It is also a prefix of DT_CODES_DISCIPLINE_FUNCTION, so
        /// a check with StartsWith instead of equality would match both.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_DISCIPLINE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.DISCIPLINE;

        /// <summary>
        /// Resolves to DT_CODES_DISCIPLINE_FUNCTION.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_DISCIPLINE_FUNCTION = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.DISCIPLINE_FUNCTION;

        /// <summary>
        /// Resolves to DT_CODES_EVENT_UNIT. This is a different string from DT_CODES_EVENTUNIT
        /// further down, and an exact comparison treats the two as unrelated types.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_EVENT_UNIT = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.EVENT_UNIT;

        /// <summary>
        /// Resolves to DT_CODES_EVENT_UNIT_TYPE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_EVENT_UNIT_TYPE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.EVENT_UNIT_TYPE;

        /// <summary>
        /// Resolves to DT_CODES_PARTICIPANT_TYPE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_PARTICIPANT_TYPE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.PARTICIPANT_TYPE;        

        /// <summary>
        /// Resolves to DT_CODES_EVENT, which is a prefix of both DT_CODES_EVENT_UNIT and
        /// DT_CODES_EVENTUNIT.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_EVENT = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.EVENT;

        /// <summary>
        /// Resolves to DT_CODES_EVENTUNIT, with no underscore between EVENT and UNIT because
        /// Subtype.EVENTUNIT has none.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_EVENTUNIT = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.EVENTUNIT;

        /// <summary>
        /// Resolves to DT_CODES_EVENTUNIT_TYPE, which differs from DT_CODES_EVENT_UNIT_TYPE above
        /// only by the missing underscore.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_EVENTUNIT_TYPE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.EVENTUNIT_TYPE;

        /// <summary>
        /// Resolves to DT_CODES_HORSE_BREED.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_HORSE_BREED = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.HORSE_BREED;

        /// <summary>
        /// Resolves to DT_CODES_HORSE_COLOUR; the value keeps the spelling COLOUR.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_HORSE_COLOUR = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.HORSE_COLOUR;

        /// <summary>
        /// Resolves to DT_CODES_HORSE_GENDER.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_HORSE_GENDER = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.HORSE_GENDER;

        /// <summary>
        /// Resolves to DT_CODES_LOCATION.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_LOCATION = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.LOCATION;

        /// <summary>
        /// Resolves to DT_CODES_NOC.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_NOC = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.NOC;

        /// <summary>
        /// Resolves to DT_CODES_NPC.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_NPC = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.NPC;

        /// <summary>
        /// Subtype.ORGANIZATION holds ORGANISATION, so this resolves to DT_CODES_ORGANISATION and
        /// not to the spelling of its own field name.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_ORGANIZATION = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.ORGANIZATION;

        /// <summary>
        /// Resolves to DT_CODES_PERSON_GENDER.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_PERSON_GENDER = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.PERSON_GENDER;

        /// <summary>
        /// Resolves to DT_CODES_PHASE. It is also the start of DT_PHASE_RESULT only after the CODES
        /// part is removed, so the two never match by prefix.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_PHASE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.PHASE;

        /// <summary>
        /// Resolves to DT_CODES_POSITION.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_POSITION = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.POSITION;

        /// <summary>
        /// Resolves to DT_CODES_RECORD. This is a different string from DT_RECORD, although both
        /// use Subtype.RECORD.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_RECORD = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.RECORD;

        /// <summary>
        /// Resolves to DT_CODES_RECORD_TYPE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_RECORD_TYPE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.RECORD_TYPE;

        /// <summary>
        /// Subtype.SCHEDULE_STATUS holds SCHEDULESTATUS without an underscore, so this resolves to
        /// DT_CODES_SCHEDULESTATUS.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_SCHEDULE_STATUS = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.SCHEDULE_STATUS;

        /// <summary>
        /// Resolves to DT_CODES_SESSION_TYPE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_SESSION_TYPE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.SESSION_TYPE;

        /// <summary>
        /// Resolves to DT_CODES_SPORT, which is a prefix of DT_CODES_SPORT_CODES.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_SPORT = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.SPORT;

        /// <summary>
        /// Resolves to DT_CODES_SPORT_CODES, so CODES appears twice in the result.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_SPORT_CODES = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.SPORT_CODES;

        /// <summary>
        /// Resolves to DT_CODES_VENUE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_VENUE = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.VENUE;
        
        /// <summary>
        /// Resolves to DT_CODES_WEATHER_COND, which is a prefix of DT_CODES_WEATHER_COND_SNOW.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_WEATHER_COND = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.WEATHER_COND;

        /// <summary>
        /// Subtype.WEATHER_SNOW holds WTHR_SNOW, so this resolves to DT_CODES_WTHR_SNOW and not
        /// DT_CODES_WEATHER_SNOW.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_WEATHER_SNOW = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.WEATHER_SNOW;

        /// <summary>
        /// Resolves to DT_CODES_WEATHER_COND_SNOW. That is a different string from
        /// DT_CODES_WEATHER_SNOW above, whose value is DT_CODES_WTHR_SNOW.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_WEATHER_COND_SNOW = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.WEATHER_COND_SNOW;

        /// <summary>
        /// Resolves to DT_CODES_WIND_DIRECTION.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CODES_WIND_DIRECTION = DT + SEPARATOR + Subtype.CODES + SEPARATOR + Subtype.WIND_DIRECTION;

        /// <summary>
        /// Resolves to DT_CONFIG.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CONFIG = DT + SEPARATOR + Subtype.CONFIG;

        /// <summary>
        /// Resolves to DT_CUMULATIVE_RESULT.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CUMULATIVE_RESULT = DT + SEPARATOR + Subtype.CUMULATIVE_RESULT;

        /// <summary>
        /// Resolves to DT_CURRENT.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_CURRENT = DT + SEPARATOR + Subtype.CURRENT;

        /// <summary>
        /// Resolves to DT_ESL.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_ESL = DT + SEPARATOR + Subtype.ESL;

        /// <summary>
        /// Resolves to DT_FLAGBEARERS.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_FLAGBEARERS = DT + SEPARATOR + Subtype.FLAGBEARERS;

        /// <summary>
        /// Resolves to DT_IMAGE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_IMAGE = DT + SEPARATOR + Subtype.IMAGE;

        /// <summary>
        /// Resolves to DT_MEDALLISTS. MEDALS is not a prefix of MEDALLISTS, so this never matches
        /// DT_MEDALS by prefix.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_MEDALLISTS = DT + SEPARATOR + Subtype.MEDALLISTS;

        /// <summary>
        /// Resolves to DT_MEDALS.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_MEDALS = DT + SEPARATOR + Subtype.MEDALS;

        /// <summary>
        /// Resolves to DT_PARTIC. It is a prefix of every DT_PARTIC_ constant below, so only an
        /// exact comparison tells them apart.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PARTIC = DT + SEPARATOR + Subtype.PARTIC;
        
        /// <summary>
        /// Resolves to DT_ENTRIES.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_ENTRIES = DT + SEPARATOR + Subtype.ENTRIES;

        /// <summary>
        /// DT + _ + PARTIC + _ + NAME gives DT_PARTIC_NAME. NAME has no standalone DT_ constant of
        /// its own.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PARTIC_NAME = DT + SEPARATOR + Subtype.PARTIC + SEPARATOR + Subtype.NAME;

        /// <summary>
        /// Uses the private UPDATE suffix: DT + _ + PARTIC + _ + UPDATE gives DT_PARTIC_UPDATE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PARTIC_UPDATE = DT + SEPARATOR + Subtype.PARTIC + SEPARATOR + UPDATE;

        /// <summary>
        /// Resolves to DT_PARTIC_HORSES.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PARTIC_HORSES = DT + SEPARATOR + Subtype.PARTIC + SEPARATOR + Subtype.HORSES;

        /// <summary>
        /// Seven parts give DT_PARTIC_HORSES_UPDATE. The suffix comes last, after the HORSES
        /// subtype, so DT_PARTIC_HORSES is a prefix of it.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PARTIC_HORSES_UPDATE = DT + SEPARATOR + Subtype.PARTIC + SEPARATOR + Subtype.HORSES + SEPARATOR + UPDATE;

        /// <summary>
        /// Resolves to DT_PARTIC_TEAMS.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PARTIC_TEAMS = DT + SEPARATOR + Subtype.PARTIC + SEPARATOR + Subtype.TEAMS;

        /// <summary>
        /// Resolves to DT_PARTIC_TEAMS_UPDATE, built in the same order as DT_PARTIC_HORSES_UPDATE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PARTIC_TEAMS_UPDATE = DT + SEPARATOR + Subtype.PARTIC + SEPARATOR + Subtype.TEAMS + SEPARATOR + UPDATE;
        
        /// <summary>
        /// Resolves to DT_PHASE_RESULT.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PHASE_RESULT = DT + SEPARATOR + Subtype.PHASE_RESULT;

        /// <summary>
        /// Resolves to DT_PDF.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PDF = DT + SEPARATOR + Subtype.PDF;

        /// <summary>
        /// Resolves to DT_PIC.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PIC = DT + SEPARATOR + Subtype.PIC;

        /// <summary>
        /// Resolves to DT_POOL_STANDING.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_POOL_STANDING = DT + SEPARATOR + Subtype.POOL_STANDING;

        /// <summary>
        /// Resolves to DT_PRESENTER. The singular PRESENTER here differs from the PRESENTERS entry
        /// in Subtype.AllowedPresenters.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PRESENTER = DT + SEPARATOR + Subtype.PRESENTER;

        /// <summary>
        /// Resolves to DT_RANKING.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_RANKING = DT + SEPARATOR + Subtype.RANKING;

        /// <summary>
        /// Resolves to DT_RECORD, distinct from DT_CODES_RECORD.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_RECORD = DT + SEPARATOR + Subtype.RECORD;

        /// <summary>
        /// Resolves to DT_RESULT, which is a prefix of DT_RESULT_ANALYSIS.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_RESULT = DT + SEPARATOR + Subtype.RESULT;

        /// <summary>
        /// Resolves to DT_RESULT_ANALYSIS.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_RESULT_ANALYSIS = DT + SEPARATOR + Subtype.RESULT_ANALYSIS;

        /// <summary>
        /// Resolves to DT_SCHEDULE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_SCHEDULE = DT + SEPARATOR + Subtype.SCHEDULE;

        /// <summary>
        /// DT + _ + SCHEDULE + _ + UPDATE gives DT_SCHEDULE_UPDATE.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_SCHEDULE_UPDATE = DT + SEPARATOR + Subtype.SCHEDULE + SEPARATOR + UPDATE;

        /// <summary>
        /// Resolves to DT_VEN_COND.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_VEN_COND = DT + SEPARATOR + Subtype.VEN_COND;

        /// <summary>
        /// Resolves to DT_WEA_ALERT. This does not contain DT_ALERT as a prefix, because WEA_ comes
        /// first.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_WEA_ALERT = DT + SEPARATOR + Subtype.WEA_ALERT;

        /// <summary>
        /// Resolves to DT_WEATHER. It is not a prefix of DT_WEA_ALERT, since that one abbreviates
        /// WEATHER.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_WEATHER = DT + SEPARATOR + Subtype.WEATHER;
        
        /// <summary>
        /// Resolves to DT_BRACKETS.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_BRACKETS = DT + SEPARATOR + Subtype.BRACKETS;

        /// <summary>
        /// Resolves to DT_PLAY_BY_PLAY, whose subtype itself holds two underscores.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_PLAY_BY_PLAY = DT + SEPARATOR + Subtype.PLAY_BY_PLAY;

        /// <summary>
        /// This is the only composed constant that takes its last part from a literal instead of a
        /// Subtype field; it resolves to DT_COMMUNICATION.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string DT_COMMUNICATION = DT + SEPARATOR + "COMMUNICATION";        
        
        /// <summary>
        /// Together with abstract, this means instances exist only as derived classes.
        /// </summary>
        protected OdfConstants()
        {
        }

        /// <summary>
        /// Nested, so its members read as OdfConstants.Subtype.X. It is also abstract with a
        /// protected constructor. Its values are single name parts, some of which contain
        /// underscores of their own.
        /// </summary>
        public abstract class Subtype
        {
            /// <summary>
            /// Final part of DT_ACHIEVEMENT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string ACHIEVEMENT = "ACHIEVEMENT";

            /// <summary>
            /// Final part of DT_ALERT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string ALERT = "ALERT";

            /// <summary>
            /// Final part of DT_BIO_HOR.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string BIO_HOR = "BIO_HOR";

            /// <summary>
            /// Final part of DT_BIO_NOC.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string BIO_NOC = "BIO_NOC";

            /// <summary>
            /// Final part of DT_BIO_PAR.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string BIO_PAR = "BIO_PAR";

            /// <summary>
            /// Final part of DT_BIO_TEA.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string BIO_TEA = "BIO_TEA";

            /// <summary>
            /// Unlike the constants around it, this is a static array that is not readonly. Both
            /// the reference and each element can be replaced at run time, and every reader shares
            /// the same instance. It holds the single letters A and T.
            /// </summary>
            public static string[] AchievementSubtypes = {
                                                            "A",
                                                            "T"
                                                         };

            /// <summary>
            /// Also a shared, writable static array. Its VICTORY entry reads VICTORY because it
            /// comes from the constant declared further down; a static readonly field declared
            /// later would still be null at this point. Exact string checks against the array fail
            /// for PRESENTER, since the entry is PRESENTERS.
            /// </summary>
            public static string[] AllowedPresenters = {
                                                            "PRESENTERS",
                                                            Subtype.VICTORY,
                                                            "FLOWER",
                                                            "MEDAL"
                                                       };

            /// <summary>
            /// Final part of DT_CONFIG.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string CONFIG = "CONFIG";
            
            /// <summary>
            /// Final part of DT_CUMULATIVE_RESULT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string CUMULATIVE_RESULT = "CUMULATIVE_RESULT";

            /// <summary>
            /// Final part of DT_CURRENT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string CURRENT = "CURRENT";

            /// <summary>
            /// Final part of DT_ESL.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string ESL = "ESL";

            /// <summary>
            /// Final part of DT_FLAGBEARERS.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string FLAGBEARERS = "FLAGBEARERS";

            /// <summary>
            /// Shared middle part of DT_CODES and of every DT_CODES_ constant in the outer class.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string CODES = "CODES";

            /// <summary>
            /// Final part of DT_IMAGE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string IMAGE = "IMAGE";

            /// <summary>
            /// Final part of DT_MEDALLISTS.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string MEDALLISTS = "MEDALLISTS";

            /// <summary>
            /// Final part of DT_MEDALS.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string MEDALS = "MEDALS";

            /// <summary>
            /// Starts DT_PARTIC and every DT_PARTIC_ constant in the outer class.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PARTIC = "PARTIC";
            
            /// <summary>
            /// Final part of DT_PHASE_RESULT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PHASE_RESULT = "PHASE_RESULT";

            /// <summary>
            /// Final part of DT_PDF.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PDF = "PDF";

            /// <summary>
            /// Final part of DT_PIC.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PIC = "PIC";

            /// <summary>
            /// Final part of DT_POOL_STANDING.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string POOL_STANDING = "POOL_STANDING";

            /// <summary>
            /// Final part of DT_PRESENTER.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PRESENTER = "PRESENTER";

            /// <summary>
            /// Final part of DT_RANKING.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string RANKING = "RANKING";

            /// <summary>
            /// Used by both DT_SCHEDULE and DT_SCHEDULE_UPDATE, so changing it changes both.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string SCHEDULE = "SCHEDULE";

            /// <summary>
            /// Used in DT_PARTIC_TEAMS and DT_PARTIC_TEAMS_UPDATE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string TEAMS = "TEAMS";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string TICKER = "TICKER";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string CISTICKER = "CISTICKER";

            /// <summary>
            /// Final part of DT_VEN_COND.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string VEN_COND = "VEN_COND";

            /// <summary>
            /// Final part of DT_WEA_ALERT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string WEA_ALERT = "WEA_ALERT";

            /// <summary>
            /// Final part of DT_WEATHER.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string WEATHER = "WEATHER";

            /// <summary>
            /// Last part of DT_CODES_COMPETITION_CODE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string COMPETITION_CODE = "COMPETITION_CODE";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string CITY = "CITY";

            /// <summary>
            /// Last part of DT_CODES_COUNTRY.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string COUNTRY = "COUNTRY";

            /// <summary>
            /// Last part of DT_CODES_DISCIPLINE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string DISCIPLINE = "DISCIPLINE";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string DISCIPLINE_GENDER = "DISCIPLINE_GENDER";

            /// <summary>
            /// Last part of DT_CODES_DISCIPLINE_FUNCTION.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string DISCIPLINE_FUNCTION = "DISCIPLINE_FUNCTION";

            /// <summary>
            /// Last part of DT_CODES_EVENT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string EVENT = "EVENT";

            /// <summary>
            /// With the underscore, this gives DT_CODES_EVENT_UNIT; EVENTUNIT below gives the other
            /// spelling.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string EVENT_UNIT = "EVENT_UNIT";

            /// <summary>
            /// No underscore, so the composed DT_CODES_EVENTUNIT is a different key from
            /// DT_CODES_EVENT_UNIT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string EVENTUNIT = "EVENTUNIT";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string EVENT_UNIT_ORDER = "EVENT_UNIT_ORDER";

            /// <summary>
            /// Last part of DT_CODES_EVENT_UNIT_TYPE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string EVENT_UNIT_TYPE = "EVENT_UNIT_TYPE";
            
            /// <summary>
            /// Last part of DT_CODES_EVENTUNIT_TYPE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string EVENTUNIT_TYPE = "EVENTUNIT_TYPE";

            /// <summary>
            /// Used in DT_PARTIC_HORSES and DT_PARTIC_HORSES_UPDATE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string HORSES = "HORSES";

            /// <summary>
            /// Last part of DT_CODES_HORSE_BREED.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string HORSE_BREED = "HORSE_BREED";

            /// <summary>
            /// Last part of DT_CODES_HORSE_COLOUR.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string HORSE_COLOUR = "HORSE_COLOUR";

            /// <summary>
            /// Last part of DT_CODES_HORSE_GENDER.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string HORSE_GENDER = "HORSE_GENDER";

            /// <summary>
            /// Last part of DT_CODES_LOCATION.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string LOCATION = "LOCATION";

            /// <summary>
            /// Last part of DT_PARTIC_NAME.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string NAME = "NAME";

            /// <summary>
            /// Last part of DT_CODES_NOC.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string NOC = "NOC";

            /// <summary>
            /// Last part of DT_CODES_NPC.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string NPC = "NPC";

            /// <summary>
            /// The field name is spelled with Z but the value with S, so comparisons must use the
            /// value ORGANISATION, as DT_CODES_ORGANIZATION does.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string ORGANIZATION = "ORGANISATION";

            /// <summary>
            /// Last part of DT_CODES_PERSON_GENDER.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PERSON_GENDER = "PERSON_GENDER";

            /// <summary>
            /// Last part of DT_CODES_PHASE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PHASE = "PHASE";

            /// <summary>
            /// Last part of DT_CODES_POSITION.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string POSITION = "POSITION";

            /// <summary>
            /// Used by both DT_RECORD and DT_CODES_RECORD, so changing it changes both.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string RECORD = "RECORD";

            /// <summary>
            /// Last part of DT_CODES_RECORD_TYPE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string RECORD_TYPE = "RECORD_TYPE";

            /// <summary>
            /// Last part of DT_RESULT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string RESULT = "RESULT";
            
            /// <summary>
            /// Last part of DT_RESULT_ANALYSIS.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string RESULT_ANALYSIS = "RESULT_ANALYSIS";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string RESULTS = "RESULTS";

            /// <summary>
            /// The value has no underscore, unlike the field name, which yields
            /// DT_CODES_SCHEDULESTATUS.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string SCHEDULE_STATUS = "SCHEDULESTATUS";

            /// <summary>
            /// Last part of DT_CODES_SESSION_TYPE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string SESSION_TYPE = "SESSION_TYPE";

            /// <summary>
            /// Last part of DT_CODES_SPORT.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string SPORT = "SPORT";

            /// <summary>
            /// Last part of DT_CODES_SPORT_CODES.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string SPORT_CODES = "SPORT_CODES";

            /// <summary>
            /// Last part of DT_CODES_VENUE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string VENUE = "VENUE";

            /// <summary>
            /// Declared after AllowedPresenters, but usable there because a constant's value is
            /// known at compile time.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string VICTORY = "VICTORY";

            /// <summary>
            /// Last part of DT_CODES_WEATHER_COND.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string WEATHER_COND = "WEATHER_COND";

            /// <summary>
            /// The value WTHR_SNOW is shorter than the field name and gives DT_CODES_WTHR_SNOW.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string WEATHER_SNOW = "WTHR_SNOW";

            /// <summary>
            /// Gives DT_CODES_WEATHER_COND_SNOW, unrelated to WEATHER_SNOW's value.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string WEATHER_COND_SNOW = "WEATHER_COND_SNOW";

            /// <summary>
            /// Last part of DT_CODES_WIND_DIRECTION.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string WIND_DIRECTION = "WIND_DIRECTION";

            /// <summary>
            /// Last part of DT_BRACKETS.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string BRACKETS = "BRACKETS";

            /// <summary>
            /// Last part of DT_PLAY_BY_PLAY.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PLAY_BY_PLAY = "PLAY_BY_PLAY";
            
            /// <summary>
            /// Last part of DT_ENTRIES.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string ENTRIES = "ENTRIES";
            
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string DISCIPLINE_CLASS = "DISCIPLINE_CLASS";
            
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string FUNCTION_CATEGORY = "FUNCTION_CATEGORY";

            /// <summary>
            /// Last part of DT_CODES_PARTICIPANT_TYPE.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PARTICIPANT_TYPE = "PARTICIPANT_TYPE";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PHASE_TYPE = "PHASE_TYPE";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string COMPETITION_FORMAT_TYPE = "COMPETITION_FORMAT_TYPE";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string PROGRESSION_TYPE = "PROGRESSION_TYPE";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string CLUSTER = "CLUSTER";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string WEATHER_REGION = "WEATHER_REGION";       
            
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string VENUE_LINKS = "VENUE_LINKS";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string NOTICE = "NOTICE";

            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
            public const string SPORT_NOTICE = "SPORT_NOTICE";
            
            /// <summary>
            /// Keeps Subtype non-instantiable except through a derived class, the same as the outer
            /// class.
            /// </summary>
            protected Subtype()
            {
            }
        }
    }
}
