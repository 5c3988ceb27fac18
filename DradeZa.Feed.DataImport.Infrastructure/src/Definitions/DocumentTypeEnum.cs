/*
 * Enumerates the document types the import handles. UNDEFINED is zero, and every other member is
 * numbered by its position in the list.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Definitions
{
    /// <summary>
    /// No member after UNDEFINED has an explicit value, so each counts up from the one before it.
    /// Inserting or reordering a member changes the number of every member after it, and any number
    /// already persisted or compared elsewhere would then name a different type.
    /// </summary>
    public enum DocumentTypeEnum
    {
        /// <summary>
        /// Zero is the default of any unset field of this type, so an uninitialized value reads as
        /// UNDEFINED.
        /// </summary>
        UNDEFINED = 0,

        DT_ALERT,

        DT_BIO_HOR,

        DT_BIO_NOC,

        DT_BIO_PAR,

        DT_BIO_TEA,

        DT_CODES_COMPETITION_CODE,

        DT_CODES_COUNTRY,

        DT_CODES_DISCIPLINE,

        DT_CODES_DISCIPLINE_FUNCTION,

        DT_CODES_EVENT_UNIT,

        DT_CODES_EVENT_UNIT_TYPE,

        /// <summary>
        /// DT_CODES_EVENTUNIT and DT_CODES_EVENT_UNIT are separate members with different numbers,
        /// just as OdfConstants keeps them as two different strings.
        /// </summary>
        DT_CODES_EVENTUNIT,

        DT_CODES_EVENTUNIT_TYPE,

        DT_CODES_HORSE_BREED,

        DT_CODES_HORSE_COLOUR,

        DT_CODES_HORSE_GENDER,

        DT_CODES_LOCATION,

        DT_CODES_NOC,

        DT_CODES_NPC,

        DT_CODES_ORGANIZATION,

        DT_CODES_PERSON_GENDER,

        DT_CODES_PHASE,

        DT_CODES_POSITION,

        DT_CODES_RECORD,

        DT_CODES_RECORD_TYPE,

        DT_CODES_SCHEDULE_STATUS,

        DT_CODES_SESSION_TYPE,

        DT_CODES_SPORT,

        DT_CODES_SPORT_CODES,

        DT_CODES_VENUE,

        DT_CODES_WEATHER_COND,

        DT_CODES_WEATHER_SNOW,

        DT_CODES_WIND_DIRECTION,

        DT_ESL,

        DT_IMAGE,

        DT_MEDALS,

        DT_PARTIC,

        DT_PARTIC_NAME,

        DT_PARTIC_HORSES,

        DT_PARTIC_HORSES_UPDATE,

        DT_PARTIC_TEAMS,

        DT_PARTIC_TEAMS_UPDATE,

        DT_PARTIC_UPDATE,

        DT_PDF,

        DT_PIC,

        DT_PRESENTER,

        DT_RECORD,

        DT_SCHEDULE,

        DT_SCHEDULE_UPDATE,

        DT_VEN_COND,

        DT_WEA_ALERT,

        DT_WEATHER,        
        
        DT_ACHIEVEMENT,
        
        DT_CODES_CITY,
        
        DT_CUMULATIVE_RESULT,
        
        DT_CURRENT,
        
        DT_FLAGBEARERS,
        
        DT_MEDALLISTS,
        
        DT_PHASE_RESULT,
        
        DT_POOL_STANDING,
        
        DT_RANKING,
        
        DT_RESULT,
        
        DT_RESULT_ANALYSIS

    }
}
