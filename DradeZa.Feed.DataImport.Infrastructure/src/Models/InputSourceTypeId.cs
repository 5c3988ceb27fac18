using System.ComponentModel;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    /// <summary>
    /// Each member's Description text is the key matched against incoming data, so changing a
    /// Description changes which data maps to that member. Several keys carry a space after the "@"
    /// (" Organization", " Phase", " Position", " Record"), and an exact comparison would only
    /// match input that has the same space. Members without a Description have no text key of their
    /// own. The numeric values are spaced into bands (1-5 common codes, 20-46 code tables, 100-201
    /// participant data, 300 and up for other sources), so new members should keep to their band
    /// and existing numbers should not be reused.
    /// </summary>
    public enum InputSourceTypeId
    {
        /// <summary>
        /// Olympic and Paralympic athletes and officials, referencing an individually assigned Olympic
        /// and/or Paralympic participant ID.
        /// </summary>
        [Description("WELVITOR_COM_CODES")]
        WelvitorCommonCodes = 1,

        /// <summary>
        /// Olympic athletes and officials, referencing an individually assigned Olympic
        /// and/or Paralympic participant ID.
        /// </summary>
        WelvitorCommonCodesOlympic = 2,

        /// <summary>
        /// Paralympic athletes and officials, referencing an individually assigned Olympic
        /// and/or Paralympic participant ID.
        /// </summary>
        WelvitorCommonCodesParalympic = 3,

        /// <summary>
        /// NOCs of all Olympic participating countries
        /// </summary>
        WelvitorCommonCodesOlympicCountries = 4,

        /// <summary>
        /// NOCs of all Paralympic participating regions
        /// </summary>
        WelvitorCommonCodesParalympicCountries = 5,

        /// <summary>
        /// ODF data type dt_codes constants
        /// Defines CompetitionCode values in the form CCCNNNN
        /// </summary>
        [Description("ODF_DT_CODES@Competition Code")]
        OdfDtCodesCompetitionCode = 20,

        /// <summary>
        /// Nations and geographic entities involved in or participating in the Olympic Games. Also see NoC, Location and Participants.
        /// </summary>
        [Description("ODF_DT_CODES@Country")]
        OdfDtCodesCountry = 21,

        /// <summary>
        /// ODF data type dt_codes constants
        /// </summary>
        [Description("ODF_DT_CODES@Discipline")]
        OdfDtCodesDiscipline = 22,

        /// <summary>
        /// A defined category of race / event in a sport, e.g. ''Marathon''
        /// </summary>
        [Description("ODF_DT_CODES@Discipline Function")]
        OdfDtCodesDisciplineFunction = 23,

        /// <summary>
        /// An EventUnit is part of a competition that may consist of several rounds, each round consisting of one or several heats.  An EventUnit can also be thought of as a set of related sports units (say a round, for example) grouping together a sequence of sports unit from which a restricted set of timed results are extracted (finishers). A common scenario in Olympic Games competition is for a preliminary round with a certain number of heats and a final with timed results for a much more reduced number of athletes. An EventUnit thus is a minimal grouping of results (consisting of both finishers and non-finishers) for which a numbered and ordered result list makes sense.  Athletics and especially swimming and track cycling make great use of  EventUnits.The concept is also applied in the equestrian events where EventUnits are used to group competition units that share a common set of participants, or where a winner is to be identified for a set of units.  In turn, one EventUnit may be included in others such as Phase or Discipline e.g. first round then semi-finals then final. Typically these "sub-competitions" are contested by progressively smaller groups of competitors, being eliminated at each progression.
        /// 
        /// Examples:
        /// 
        /// The 1500m of the Athletics programme has the preliminary round (EventUnits = 3), semifinals (EventUnits=2) and final (EventUnits=1). The marathon has one EventUnit as there is only a final. Olympic Men's 100 m freestyle swimming (2008) has the Heats (67), the Semi-Finals (99) and Final (1).
        /// </summary>
        [Description("ODF_DT_CODES@EventUnit")]
        OdfDtCodesEventUnit = 24,

        /// <summary>
        /// Types of EventUnits, Used to describe and categorise means of organising multi-level events
        /// </summary>
        [Description("ODF_DT_CODES@EventUnit Type")]
        OdfDtCodesEventUnitType = 25,

        /// <summary>  
        /// "Code value" constants used with OdfCodedString Description Property
        /// </summary>  
        [Description("ODF_DT_CODES@Horse Breed")]
        OdfDtCodesHorseBreed = 26,

        /// <summary>  
        /// ODF data type dt_codes constants
        /// </summary>  
        [Description("ODF_DT_CODES@Horse Colour")]
        OdfDtCodesHorseColour = 27,

        /// <summary>  
        /// ODF data type dt_codes constants
        /// </summary>  
        [Description("ODF_DT_CODES@Horse Gender")]
        OdfDtCodesHorseGender = 28,


        /// <summary>
        /// A "named Location" typically has a NOC and an EventUnitAssignment or Event Unit Allocation to a "named Location". This term is used for Medal Locations and EventUnit Location 
        /// </summary>
        [Description("ODF_DT_CODES@location")]
        OdfDtCodesLocation = 29,

        /// <summary>
        /// Indicates the three-letter code for the team with which the participant is connected.For Olympic Games a table can be found in the IOC document "Games Emblems, Flags and Anthems" where NOC codes are listed.This table may be updated by the IOC from time to time according to the latest IOC convention.See also Standing Order No.112.
        /// </summary>
        [Description("ODF_DT_CODES@NOC")]
        OdfDtCodesNoc = 30,

        /// <summary>  
        /// "Code value" constants used with OdfCodedString Description Property
        /// </summary>    
        [Description("ODF_DT_CODES@ Organization")]
        OdfDtCodesOrganization = 31,

        /// <summary>
        /// ODF data type dt_codes constants
        /// </summary>
        [Description("ODF_DT_CODES@Person Gender")]
        OdfDtCodesPersonGender = 32,

        /// <summary>  
        /// "Code value" constants used with OdfCodedString Description Property
        /// </summary>  
        [Description("ODF_DT_CODES@ Phase")]
        OdfDtCodesPhase = 33,


        /// <summary>  
        /// "Code value" constants used with OdfCodedString Description Property
        /// </summary>  
        [Description("ODF_DT_CODES@ Position")]
        OdfDtCodesPosition = 34,


        /// <summary>  
        /// "Code value" constants used with OdfCodedString Description Property
        /// </summary> 
        [Description("ODF_DT_CODES@ Record")]
        OdfDtCodesRecord = 35,

        /// <summary>
        /// Category of Records.
        /// </summary>
        [Description("ODF_DT_CODES@RecordType")]
        OdfDtCodesRecordType = 36,

        /// <summary>
        /// Describes the state (combination of attributes, e.g. "Official" or "Start List".
        /// </summary>
        [Description("ODF_DT_CODES@Schedule Status")]
        OdfDtCodesScheduleStatus = 37,


        /// <summary>
        /// Type of session that carries EUs
        /// Strings correspond to data type ODF.dt_code.sessiontype 
        /// </summary>
        [Description("ODF_DT_CODES@Session Type")]
        OdfDtCodesSessionType = 38,


        /// <summary>
        /// The specific sport. 7 characters in the same manner as Events - Sport code (3 characters) + Year (2 characters) + Running number (2 characters):  e.g. ATH08
        /// </summary>
        [Description("ODF_DT_CODES@Sport")]
        OdfDtCodesSport = 39,

        /// <summary>
        /// The event is a combination of four elements. The first element is a letter followed by three numbers. The second element is the name. The third element is a letter followed by three numbers indicating the type of sport. The fourth element is a year (i.e. "1996").
        /// </summary>
        [Description("ODF_DT_CODES@Sport Codes")]
        OdfDtCodesSportCodes = 40,

        /// <summary>
        /// The venue is the stadium (location venue) or a facility
        /// </summary>
        [Description("ODF_DT_CODES@Venue")]
        OdfDtCodesVenue = 41,

        /// <summary>  
        /// ODF data type dt_codes constants
        /// </summary> 
        [Description("ODF_DT_CODES@Weather Cond")]
        OdfDtCodesWeatherCond = 42,

        /// <summary>
        /// Weather or snow conditions Any criteria regarding the weather conditions for competitions should use this element (not those related to attributes or member properties) 
        /// </summary>
        [Description("ODF_DT_CODES@Weather Snow")]
        OdfDtCodesWeatherSnow = 43,

        /// <summary>
        /// wind direction to be listed  
        /// </summary>
        [Description("ODF_DT_CODES@Wind Direction")]
        OdfDtCodesWindDirection = 44,

        /// <summary>
        /// City and NPC were appended after WindDirection at 45 and 46, so the code-table band
        /// stays contiguous; a new code table would take 47.
        /// </summary>
        [Description("ODF_DT_CODES@City")]
        OdfDtCodesCity = 45,


        /// <summary>
        /// NPC sits in the same table as NOC, with the key "ODF_DT_CODES@NPC", and is matched
        /// separately from it.
        /// </summary>
        [Description("ODF_DT_CODES@NPC")]
        OdfDtCodesNpc = 46,

        #region ODF_DT_Partic

        /// <summary>
        /// This is the "master list" of all event ("ET") and competition ("P") participants. All "classified participants" have their unique participant reference here. For Olympic and Paralympic programmes the terms "athlete", "team", and "other" must be added. 
        /// </summary>
        [Description("ODF_DT_Partic")]
        OdfDtPartic = 100,

        /// <summary>
        /// This contains the team members of the Team participants (see Participants for details of team hierarchy)
        /// </summary>
        [Description("ODF_DT_Partic@Teams")]
        OdfDtParticTeams = 101,
        #endregion

        #region ODF_DT_Partic Name

        /// <summary>
        /// Contains the names associated to participants: FIRST_NAME, LAST_NAME,SURNAME, FAMILY_NAME, FAMILYNAME (obsolete), PREFIX, MIDDLENAME, CAREER_NAME, DISPLAY_NAME
        /// NOTE: For ease of reading one table have been defined.   However the order in which the relevant data must be provided is as follows:
        /// * PREFIX 
        /// * FIRST_NAME 
        /// * MIDDLENAME 
        /// * LAST_NAME 
        /// * CAREER_NAME 
        /// * SURNAME 
        /// * FAMILYNAME
        /// * DISPLAY_NAME 
        /// * FAMILY_NAME
        /// </summary>
        [Description("ODF_DT_Partic@Name")]
        OdfDtParticName = 102,
        #endregion

        #region ODF_DT_Partic Horses

        /// <summary>
        /// Regrouped all information concerning horses
        /// </summary>
        [Description("ODF_DT_Partic@Horses")]
        OdfDtParticHorses = 110,

        #endregion

        /// <summary>
        /// The person(s) who are currently giving the information which is reported in the Feed.
        /// This data type can be used to identify the Feed source either of the device or of the person sending the feed.
        /// </summary>
        [Description("ODF_DT_Presenter")]
        OdfDtPresenter = 150,

        #region ODF_DT_Partic_update

        /// <summary>
        /// This gives updates to participants. The updates may change which participants appear competition by competition, that is where the information is unambiguous that a participant is playing in a particular event unit.
        /// Facts given always refer to a specific EventUnit and EventPart. In cases where scheduling is not known for individual participants but they remain associated with a competition code, assume that their Participation relationship applies across all EventUnits which are referred to by schedule files for that competition.
        /// </summary>
        [Description("ODF_DT_Partic_update")]
        OdfDtParticUpdate = 200,
        #endregion

        /// <summary>
        /// This is used to report facts about the teams and their (optional) team hierarchy according to a Competition/EventUnit. For example the Leg order for a relay team.Facts given always refer to a specific EventUnit and EventPart. In cases where scheduling is not known for individual participants, they are assumed to be associated with a competition code.
        /// </summary>
        [Description("ODF_DT_Partic_TeamsUpdate")]
        OdfDtParticTeamsUpdate = 201,


        /// <summary>
        /// This is the only member outside the WelvitorCommonCodes group and the ODF tables that has a
        /// key of its own, and it starts a separate band at 300.
        /// </summary>
        [Description("PSCB_COM_CODES")]
        PscbCommonCodes = 300,

        /// <summary>
        /// CustomInputSource has no Description, so it has no text key that incoming data could
        /// match. Its value of 1000 keeps it above every band in use.
        /// </summary>
        CustomInputSource = 1000
    }
}
