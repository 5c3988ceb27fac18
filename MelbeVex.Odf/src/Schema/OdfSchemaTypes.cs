/*
 * Serializable classes that mirror elements of the ODF XML schema; builders fill them and
 * XmlSerializer writes them. A property marked XmlAttribute becomes an attribute, and an unmarked
 * class property becomes a child element named after the property. An array with XmlElement
 * becomes repeated children with no wrapper, while an array with XmlArrayItem gets a wrapper named
 * after the property. A value-type property with a bool XSpecified partner, itself hidden by
 * XmlIgnore, is written only when that flag is true. Null strings and objects are left out.
 */
using System;
using System.Xml.Serialization;

namespace MelbeVex.Odf.Schema
{
    [System.SerializableAttribute()]
    public partial class athleteDescriptionType
    {
        /// <summary>
        /// Every string attribute is omitted while null, so an athlete with only GivenName and
        /// FamilyName set writes just those two attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string GivenName { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string FamilyName { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Gender { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Organisation { get; set; }

        /// <summary>
        /// The date is a plain string, so it is written exactly as the caller formats it; no date
        /// conversion happens here.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string BirthDate { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string IFId { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class athleteResultsType
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Order { get; set; }

        /// <summary>
        /// With no XML mark this becomes a nested Description element, present only when the object
        /// is not null.
        /// </summary>
        public athleteDescriptionType Description { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Bib { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Substitute { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string EntryStatus { get; set; }

        /// <summary>
        /// XmlElement on an array writes one ExtendedEntry element per item directly inside the
        /// athlete element; a null or empty array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ExtendedEntry")]
        public EntryExtendedEntry[] ExtendedEntry { get; set; }

        [System.Xml.Serialization.XmlElement("EventUnitEntry")]
        public eventUnitEntryType[] EventUnitEntry { get; set; }

        /// <summary>
        /// XmlArrayItem adds a wrapper: two items give an ExtAthMedals element that holds two
        /// ExtAthMedal elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("ExtAthMedal", IsNullable = false)]
        public extendedDataType[] ExtAthMedals { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class bracketType
    {
    }

    [System.SerializableAttribute()]
    public partial class brokenRecordType
    {
    }

    [System.SerializableAttribute()]
    public partial class clockType
    {
        /// <summary>
        /// An enum attribute without a Specified partner is always written, even when never
        /// assigned; in that case it carries the clockRunningType member whose value is 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public clockRunningType Running { get; set; }

        /// <summary>
        /// Clock time is free text and is passed through unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Time { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class coachDescriptionType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GivenName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FamilyName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Gender { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Nationality { get; set; }

        /// <summary>
        /// Bib is kept as text, so a value such as "007" keeps its leading zeros.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Bib { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class codeSetLanguageType
    {
    }

    [System.SerializableAttribute()]
    public partial class CodeSetLanguageType
    {
        /// <summary>
        /// XmlAttribute is the short form of XmlAttributeAttribute; both spellings in this file
        /// have the same effect.
        /// </summary>
        [XmlAttribute()]
        public string Language { get; set; }

        [XmlAttribute()]
        public string Description { get; set; }

        [XmlAttribute()]
        public string LongDescription { get; set; }

        [XmlAttribute()]
        public string ShortDescription { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class codeSetType
    {
        [XmlAttribute()]
        public string Code { get; set; }

        /// <summary>
        /// One Language element per translation, written directly inside the code set element
        /// without a wrapper.
        /// </summary>
        [XmlElementAttribute("Language")]
        public CodeSetLanguageType[] Language { get; set; }

        [XmlAttributeAttribute()]
        public string Country { get; set; }

        [XmlAttribute()]
        public string Order { get; set; }

        [XmlAttributeAttribute()]
        public string Discipline { get; set; }

        [XmlAttributeAttribute()]
        public string Gender { get; set; }

        [XmlAttributeAttribute()]
        public string Event { get; set; }

        [XmlAttributeAttribute()]
        public string Type { get; set; }

        [XmlAttributeAttribute()]
        public string Phase { get; set; }

        [XmlAttributeAttribute()]
        public string EventUnit { get; set; }

        [XmlAttributeAttribute()]
        public string Medal { get; set; }

        [XmlAttributeAttribute()]
        public string Schedule { get; set; }

        /// <summary>
        /// Written as an ExtendedCodes wrapper that holds one ExtendedCode element per item.
        /// </summary>
        [XmlArrayItemAttribute("ExtendedCode", IsNullable=false)]
        public ExtendedCodeType[] ExtendedCodes { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class competitorMedalType
    {
        /// <summary>
        /// Always written because there is no Specified flag, so an unassigned Type serializes as
        /// the competitorTypeType member with value 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public competitorTypeType Type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Organisation { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        public competitorDescriptionType Description { get; set; }

        /// <summary>
        /// Typed xs:integer in the XML but held as a string, so the caller must supply an integer
        /// literal such as "2"; the value is written exactly as given.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Order { get; set; }

        /// <summary>
        /// Serialized as a Composition element with its Athlete and Team entries directly inside
        /// it. teamofteamscompositionType reaches the same Composition-with-Athlete shape through
        /// XmlArrayItem instead.
        /// </summary>
        public compositionResultsType Composition { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Bib { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class competitorUnitActionType
    {
    }

    [System.SerializableAttribute()]
    public partial class compositionResultsType
    {
        [System.Xml.Serialization.XmlElement("Athlete")]
        public athleteResultsType[] Athlete { get; set; }

        /// <summary>
        /// Team entries sit beside Athlete entries in the same Composition element and carry their
        /// own nested athletes.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Team")]
        public teamofteamscompositionType[] Team { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class conditionType
    {
    }

    [System.SerializableAttribute()]
    public partial class ContentInfoType
    {
    }

    [System.SerializableAttribute()]
    public partial class EntryExtendedEntry
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Code { get; set; }

        /// <summary>
        /// Pos is text, so no numeric ordering or range is enforced here.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Pos { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class extConditionType
    {
    }

    [System.SerializableAttribute()]
    public partial class ExtendedCodeType
    {
        [XmlAttributeAttribute()]
        public string Type { get; set; }

        [XmlAttributeAttribute()]
        public string Code { get; set; }

        [XmlAttributeAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class extendedInfosType
    {
        /// <summary>
        /// Repeated ExtendedInfo children. The optional SportDescription, UnitDateTime,
        /// VenueDescription and Progress objects each add one child element only when set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtendedInfo")]
        public extendedDataType[] ExtendedInfo { get; set; }

        public sportDescriptionDataType SportDescription { get; set; }

        public unitDateTimeType UnitDateTime { get; set; }

        public venueDescriptionDataType VenueDescription { get; set; }

        public progressDataType Progress { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class horseBIOType
    {
    }

    [System.SerializableAttribute()]
    public partial class ICMSCategoryType
    {
    }

    [System.SerializableAttribute()]
    public partial class ICMSDocumentType
    {
    }

    [System.SerializableAttribute()]
    public partial class imageType
    {
    }

    [System.SerializableAttribute()]
    public partial class itemNameType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Language { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medalLineType
    {
        [XmlAttribute()]
        public string Organisation { get; set; }

        /// <summary>
        /// Rank and the other rank fields are xs:integer strings; a null value drops the attribute,
        /// as for an unranked line without Rank.
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string Rank { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string SortRank { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string RankTotal { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string SortRankTotal { get; set; }

        public medalNumberDescriptionType Description { get; set; }

        [XmlElement("MedalNumber")]
        public medalNumberType[] MedalNumber { get; set; }

        /// <summary>
        /// Unlike resultType, RankEqual here is a plain string attribute with no Specified switch,
        /// written whenever it is not null.
        /// </summary>
        [XmlAttribute()]
        public string RankEqual { get; set; }

        [XmlAttribute()]
        public string RankTotalEqual { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medallistsDisciplineType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        /// <summary>
        /// AttributeName repeats the property name, so the attribute is still TotalEvents. It
        /// appears only when TotalEventsSpecified is true: 10 with the flag false writes nothing,
        /// and 0 with the flag true writes "0".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="TotalEvents")]
        public int TotalEvents { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalEventsSpecified { get; set; }

        /// <summary>
        /// FinishedEvents follows the same rule through FinishedEventsSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FinishedEvents")]
        public int FinishedEvents { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FinishedEventsSpecified { get; set; }

        /// <summary>
        /// One Event element per item, placed directly inside the discipline element.
        /// </summary>
        [XmlElementAttribute("Event")]
        public medalseventType[] Event { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medalNumberDescriptionType
    {
        [XmlAttribute()]
        public string OrganisationName { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medalNumberType
    {
        [XmlAttribute()]
        public string Type { get; set; }

        /// <summary>
        /// Total, Gold, Silver and Bronze are set independently as integer strings; Total is not
        /// derived from the three medal counts here.
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string Total { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Gold { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Silver { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Bronze { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medalseventType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date { get; set; }

        [XmlElementAttribute("Medal")]
        public medalsType[] Medal { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EventName { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medalStandingsType
    {
        /// <summary>
        /// The counts here are integer strings, so null omits them; medallistsDisciplineType gets
        /// the same optional behaviour from int properties with Specified flags.
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string TotalEvents { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string FinishedEvents { get; set; }

        /// <summary>
        /// XmlIgnore keeps this DateTimeOffset out of the XML; it exists only on the object.
        /// </summary>
        [XmlIgnore]
        public DateTimeOffset DateTime { get; set; }

        [XmlAttribute()]
        public string LastEvent { get; set; }

        /// <summary>
        /// Written as a MedalSummary wrapper holding MedalNumber elements.
        /// </summary>
        [XmlArrayItem("MedalNumber", IsNullable = false)]
        public medalNumberType[] MedalSummary { get; set; }

        /// <summary>
        /// MedalsTable wraps one MedalLine element per item.
        /// </summary>
        [XmlArrayItem("MedalLine", IsNullable = false)]
        public medalLineType[] MedalsTable { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medalsType
    {
        /// <summary>
        /// There is no Specified flag, so the code is always written; an unassigned medal
        /// serializes as ME_GOLD, the simpleMedalType member with value 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public simpleMedalType Code { get; set; }

        [XmlElementAttribute("Competitor")]
        public competitorMedalType[] Competitor { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class medalType
    {
        [XmlAttribute()]
        public string Date { get; set; }

        [XmlAttribute()]
        public string Unit { get; set; }

        [XmlAttribute()]
        public simpleMedalType Code { get; set; }

        /// <summary>
        /// XmlElement on a single object, not an array, so this medal carries at most one
        /// Competitor element.
        /// </summary>
        [XmlElementAttribute("Competitor")]
        public competitorMedalType Competitor { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class messageStatsType
    {
    }

    [System.SerializableAttribute()]
    public partial class NOCBIOType
    {
    }

    [System.SerializableAttribute()]
    public partial class notificationType
    {
    }

    [System.SerializableAttribute()]
    public partial class officialCommunicationType
    {
    }

    [System.SerializableAttribute()]
    public partial class officialResultsDescriptionType
    {
        [XmlAttributeAttribute()]
        public string FamilyName { get; set; }

        [XmlAttributeAttribute()]
        public string GivenName { get; set; }

        [XmlAttributeAttribute()]
        public string Gender { get; set; }

        [XmlAttributeAttribute()]
        public string Organisation { get; set; }

        [XmlAttributeAttribute()]
        public string IFId { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class officialResultsType
    {
        [XmlAttributeAttribute()]
        public string Code { get; set; }

        [XmlAttributeAttribute()]
        public string Function { get; set; }

        [XmlAttributeAttribute()]
        public string Order { get; set; }

        [XmlAttributeAttribute()]
        public string Bib { get; set; }

        /// <summary>
        /// The element name given equals the property name, so the output is a Description element.
        /// </summary>
        [XmlElementAttribute("Description")]
        public officialResultsDescriptionType Description { get; set; }

        /// <summary>
        /// The property and its items share a name, so the items appear as ExtOfficial elements
        /// inside an ExtOfficial wrapper.
        /// </summary>
        [XmlArrayItemAttribute("ExtOfficial", IsNullable=false)]
        public extOfficialType[] ExtOfficial { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class officialsType
    {
        /// <summary>
        /// One Official element per item, with no wrapper of its own.
        /// </summary>
        [XmlElementAttribute("Official")]
        public officialResultsType[] Official { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class opponentResultsType
    {
    }

    [System.SerializableAttribute()]
    public partial class participantBIOType
    {
    }

    [System.SerializableAttribute()]
    public partial class periodsType
    {
    }

    [System.SerializableAttribute()]
    public partial class photoFinishType
    {
    }

    [System.SerializableAttribute()]
    public partial class pictureType
    {
    }

    [System.SerializableAttribute()]
    public partial class precipitationType
    {
    }

    [System.SerializableAttribute()]
    public partial class pressureType
    {
    }

    [System.SerializableAttribute()]
    public partial class progressDataType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastUnit { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class rankingsType
    {
    }

    [System.SerializableAttribute()]
    public partial class recordIndicatorType
    {
        /// <summary>
        /// Order is an xs:integer string; Code and RecordType are free text.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Order { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RecordType { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class registeredEventType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Event { get; set; }

        [XmlAttributeAttribute()]
        public string Class { get; set; }

        [XmlAttributeAttribute()]
        public string Bib { get; set; }

        /// <summary>
        /// One EventEntry element per item inside the registered event element.
        /// </summary>
        [XmlElementAttribute("EventEntry")]
        public extendedDataType[] EventEntry { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class resultItemResultType
    {
        /// <summary>
        /// ExtendedResults and RecordIndicators each become wrapper elements around their item
        /// elements.
        /// </summary>
        [XmlArrayItem("ExtendedResult", IsNullable = false)]
        public extendedResultsDataType[] ExtendedResults { get; set; }

        [XmlArrayItem("RecordIndicator", IsNullable = false)]
        public recordIndicatorType[] RecordIndicators { get; set; }

        [XmlAttribute()]
        public string Rank { get; set; }

        /// <summary>
        /// rankEqualType has only Y, so the attribute is either RankEqual with value Y, when
        /// RankEqualSpecified is true, or absent entirely.
        /// </summary>
        [XmlAttributeAttribute()]
        public rankEqualType RankEqual { get; set; }

        [XmlIgnore]
        public bool RankEqualSpecified { get; set; }

        [XmlAttribute()]
        public string ResultType { get; set; }

        [XmlAttribute()]
        public string Result { get; set; }

        [XmlAttribute()]
        public string ResultPoints { get; set; }

        [XmlAttribute()]
        public string IRM { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string SortOrder { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class resultItemType
    {
        [XmlAttribute()]
        public string Unit { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Order { get; set; }

        public resultItemResultType Result { get; set; }

        /// <summary>
        /// An int attribute written only when TeamMemberOrder_EXTENDEDSpecified is true; with the
        /// flag true, a value of 0 is written as "0" rather than skipped.
        /// </summary>
        [XmlAttributeAttribute()]
        public int TeamMemberOrder_EXTENDED { get; set; }

        [XmlIgnoreAttribute()]
        public bool TeamMemberOrder_EXTENDEDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class resultStatType
    {
    }

    [System.SerializableAttribute()]
    public partial class resultType
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string SortOrder { get; set; }

        [XmlArrayItemAttribute("ExtendedResult", IsNullable=false)]
        public extendedResultsDataType[] ExtendedResults { get; set; }

        public competitorResultsType Competitor { get; set; }

        /// <summary>
        /// ResultItems wraps one ResultItem element per item.
        /// </summary>
        [XmlArrayItemAttribute("ResultItem", IsNullable=false)]
        public resultItemType[] ResultItems { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rank { get; set; }

        /// <summary>
        /// This flag pairs with RankEqual below by name, not by position, so it controls whether
        /// RankEqual is written even though it is declared first.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RankEqualSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Result { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IRM { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ResultType")]
        public string ResultType { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string QualificationMark { get; set; }

        /// <summary>
        /// StartOrder is free text, while StartSortOrder is an xs:integer string, so only
        /// StartSortOrder must hold an integer literal.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartOrder { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string StartSortOrder { get; set; }

        [XmlArrayItemAttribute("RecordIndicator", IsNullable=false)]
        public recordIndicatorType[] RecordIndicators { get; set; }

        [XmlAttributeAttribute()]
        public rankEqualType RankEqual { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class RightsInfoType
    {
    }

    [System.SerializableAttribute()]
    public partial class scheduleUnitType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PhaseType { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        /// <summary>
        /// Always written, since there is no Specified flag; an unset status serializes as
        /// CANCELLED, which is member 0 of scheduleStatusType.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public scheduleStatusType ScheduleStatus { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Location { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Venue { get; set; }

        public venueDescriptionType VenueDescription { get; set; }

        /// <summary>
        /// DateTime attributes are written in xs:dateTime form, and only when StartDateSpecified is
        /// true; ActualStartDate and EndDate follow the same rule with their own flags.
        /// </summary>
        [XmlAttributeAttribute()]
        public DateTime StartDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SessionCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UnitNum { get; set; }

        [XmlAttributeAttribute()]
        public DateTime ActualStartDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualStartDateSpecified { get; set; }

        [XmlAttributeAttribute()]
        public DateTime EndDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateSpecified { get; set; }

        /// <summary>
        /// Medal and MedalSpecified are both excluded by XmlIgnore, so neither reaches the XML;
        /// they are held on the object only.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public unitMedalType? Medal { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MedalSpecified { get; set; }

        /// <summary>
        /// One ItemName element per language entry, without a wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ItemName")]
        public itemNameType[] ItemName { get; set; }

        /// <summary>
        /// Written as N or U only when ModificationIndicatorSpecified is true; otherwise the
        /// attribute is left out.
        /// </summary>
        [XmlAttributeAttribute()]
        public modificationIndicatorType ModificationIndicator { get; set; }

        [XmlIgnoreAttribute()]
        public bool ModificationIndicatorSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class sessionNameType
    {
        [XmlAttribute()]
        public string Language { get; set; }

        [XmlAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class SessionType
    {
        [XmlAttribute()]
        public string SessionCode { get; set; }

        [XmlAttribute()]
        public string Venue { get; set; }

        [XmlAttribute()]
        public string VenueName { get; set; }

        /// <summary>
        /// There is no Specified flag, so StartDate and EndDate are always written; an unassigned
        /// date appears as the xs:dateTime form of DateTime.MinValue.
        /// </summary>
        [XmlAttributeAttribute()]
        public DateTime StartDate { get; set; }

        [XmlAttributeAttribute()]
        public DateTime EndDate { get; set; }

        [XmlIgnore]
        public bool MedalSpecified { get; set; }

        /// <summary>
        /// Medal and MedalSpecified are both XmlIgnore, so they stay on the object only.
        /// </summary>
        [XmlIgnore()]
        public int? Medal { get; set; }

        /// <summary>
        /// Repeated SessionName elements, one per language.
        /// </summary>
        [XmlElement("SessionName")]
        public sessionNameType[] SessionName { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class sportDescriptionDataType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SubEventName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Gender { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EventName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DisciplineName { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class teamBIOType
    {
    }

    [System.SerializableAttribute()]
    public partial class teamofteamsathleteResultsType
    {
        /// <summary>
        /// Carries only Code, Order, Description and Bib, the subset of athleteResultsType used for
        /// athletes inside a team.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Order { get; set; }

        public athleteDescriptionType Description { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Bib { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class teamofteamscompositionType
    {
        /// <summary>
        /// An int attribute written only when OrderSpecified is true.
        /// </summary>
        [XmlAttributeAttribute()]
        public int Order { get; set; }

        [XmlIgnoreAttribute()]
        public bool OrderSpecified { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Code { get; set; }

        public competitorDescriptionType Description { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Bib { get; set; }

        /// <summary>
        /// Three athletes produce a Composition wrapper holding three Athlete elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Athlete", IsNullable = false)]
        public teamofteamsathleteResultsType[] Composition { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Substitute { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string EntryStatus { get; set; }

        [System.Xml.Serialization.XmlElement("ExtendedEntry")]
        public EntryExtendedEntry[] ExtendedEntry { get; set; }

        /// <summary>
        /// ExtCompMedals wraps one ExtCompMedal element per item.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("ExtCompMedal", IsNullable = false)]
        public extendedDataType[] ExtCompMedals { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Name { get; set; }

        [XmlAttributeAttribute()]
        public string Gender { get; set; }

        /// <summary>
        /// Number is written only when NumberSpecified is true, so a 0 without the flag is omitted.
        /// </summary>
        [XmlAttributeAttribute()]
        public int Number { get; set; }

        [XmlIgnoreAttribute()]
        public bool NumberSpecified { get; set; }

        /// <summary>
        /// Becomes a RegisteredEvent child element when not null.
        /// </summary>
        public registeredEventType RegisteredEvent { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class unitDateTimeType
    {
        /// <summary>
        /// Written in xs:dateTime form only when StartDateSpecified is true, so a unit without a
        /// known start omits the attribute.
        /// </summary>
        [XmlAttributeAttribute()]
        public DateTime StartDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class unitInfoCompetitorType
    {
    }

    [System.SerializableAttribute()]
    public partial class venueDescriptionDataType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VenueName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Venue { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Location { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocationName { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class venueDescriptionType
    {
        /// <summary>
        /// A narrower venue description than venueDescriptionDataType, with only VenueName and
        /// LocationName as attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VenueName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocationName { get; set; }
    }

    [System.SerializableAttribute()]
    public partial class weahterTemperatureType
    {
    }

    [System.SerializableAttribute()]
    public partial class WeatherConditionsVenueType
    {
    }

    [System.SerializableAttribute()]
    public partial class WeatherPlaceType
    {
    }

    [System.SerializableAttribute()]
    public partial class weatherWindType
    {
    }

}
