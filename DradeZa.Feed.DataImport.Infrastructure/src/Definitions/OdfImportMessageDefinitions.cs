/*
 * Pairs document types with two flags saying whether each takes part in data import and in
 * translation import, and exposes the pairs as one read-only list that is built once, when the
 * static class is first used. The list holds 63 entries, one for each DocumentTypeEnum member
 * except UNDEFINED, so a search by Type for UNDEFINED finds nothing. Every entry except
 * DT_PARTIC_NAME is marked for data import, and 25 entries are marked for translation import.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DradeZa.Feed.DataImport.Infrastructure.Definitions
{
    /// <summary>
    /// The constructor sets all three properties, but each also has a public setter, so an instance
    /// can be changed after it is built.
    /// </summary>
    public class OdfImportMessageDefinition
    {
        /// <summary>
        /// Arguments come in the order type, data flag, translation flag. For example,
        /// (DT_PARTIC_NAME, false, true) marks a type used only for translation import; swapping
        /// the two bools silently inverts that meaning.
        /// </summary>
        public OdfImportMessageDefinition(DocumentTypeEnum type, bool usedForDataImport, bool usedForTranslationImport)
        {
            Type = type;
            UsedForDataImport = usedForDataImport;
            UsedForTranslationImport = usedForTranslationImport;
        }

        /// <summary>
        /// Identifies the entry. The table below uses every DocumentTypeEnum member except
        /// UNDEFINED exactly once.
        /// </summary>
        public DocumentTypeEnum Type { get; set; }

        /// <summary>
        /// False only for DT_PARTIC_NAME in the table below.
        /// </summary>
        public bool UsedForDataImport { get; set; }

        /// <summary>
        /// True for 25 table entries: 17 code lists, the seven DT_PARTIC types and DT_PRESENTER.
        /// </summary>
        public bool UsedForTranslationImport { get; set; }
    }

    /// <summary>
    /// Holds the fixed table. Nothing here checks that each Type appears only once, so adding a
    /// second entry for a type would give two definitions for it.
    /// </summary>
    public static class OdfImportMessageDefinitions
    {
        /// <summary>
        /// AsReadOnly wraps the list, so callers cannot add, remove or replace entries, and only
        /// the wrapper holds the list. The definitions inside can still be changed through their
        /// setters, and such a change is seen by every caller. The initializer runs once, when the
        /// type is first accessed.
        /// </summary>
        public static ReadOnlyCollection<OdfImportMessageDefinition> MessageDefinitions { get; } =
            new List<OdfImportMessageDefinition>
                {
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_COMPETITION_CODE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_COUNTRY, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_DISCIPLINE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_DISCIPLINE_FUNCTION, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_EVENT_UNIT, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_EVENT_UNIT_TYPE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_EVENTUNIT, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_EVENTUNIT_TYPE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_HORSE_BREED, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_HORSE_COLOUR, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_HORSE_GENDER, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_LOCATION, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_NOC, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_NPC, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_ORGANIZATION, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_PERSON_GENDER, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_PHASE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_POSITION, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_RECORD, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_RECORD_TYPE, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_SCHEDULE_STATUS, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_SESSION_TYPE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_SPORT, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_SPORT_CODES, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_VENUE, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_WEATHER_COND, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_WEATHER_SNOW, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_WIND_DIRECTION, true, true),

                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_ALERT, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_BIO_HOR, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_BIO_NOC, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_BIO_PAR, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_BIO_TEA, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_ESL, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_IMAGE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_MEDALS, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PARTIC, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PARTIC_NAME, false, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PARTIC_UPDATE, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PARTIC_HORSES, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PARTIC_HORSES_UPDATE, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PARTIC_TEAMS, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PARTIC_TEAMS_UPDATE, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PDF, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PIC, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PRESENTER, true, true),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_RECORD, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_SCHEDULE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_SCHEDULE_UPDATE, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_VEN_COND, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_WEA_ALERT, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_WEATHER, true, false),

                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_ACHIEVEMENT, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CODES_CITY, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CUMULATIVE_RESULT, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_CURRENT, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_FLAGBEARERS, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_MEDALLISTS, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_PHASE_RESULT, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_POOL_STANDING, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_RANKING, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_RESULT, true, false),
                    new OdfImportMessageDefinition(DocumentTypeEnum.DT_RESULT_ANALYSIS, true, false),
                    
                }.AsReadOnly();
    }
}
