using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

// Element types that the model's containers name but that the generated files do not hold.
// Only the parts that the importers read are declared; other content of these elements is skipped
// by the serializer.

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extensionType")]
public class ExtensionType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extendedDescriptionType")]
public class ExtendedDescriptionType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="unitActionsType")]
public class UnitActionsType
{
    [XmlElement("Action")]
    public Collection<UnitActionType> Action { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="resultStatsType")]
public class ResultStatsType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="resultStatType")]
public class ResultStatType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="officialsType")]
public class OfficialsType
{
    [XmlElement("Official")]
    public Collection<OfficialType> Official { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="iCMSCategoryType")]
public class ICMSCategoryType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="clockType")]
public class ClockType
{
    /// <summary>Whether the clock runs; null when the attribute is absent.</summary>
    [XmlIgnore]
    public ClockRunningType? Running
    {
        get => _RunningSpecified ? _Running : null;
        set
        {
            _RunningSpecified = value.HasValue;
            _Running = value.GetValueOrDefault();
        }
    }

    [XmlAttribute(AttributeName="Running")]
    public ClockRunningType _Running { get; set; }

    [XmlIgnore]
    public bool _RunningSpecified { get; set; }

    [XmlAttribute]
    public string Time { get; set; }

    [XmlAttribute]
    public string Period { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="resultExtendedStatType")]
public class ResultExtendedStatType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="rankingsType")]
public class RankingsType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="presentationType")]
public class PresentationType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extendedCodeType")]
public class ExtendedCodeType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="bracketPreviousUnitType")]
public class BracketPreviousUnitType
{
    [XmlAttribute]
    public string Unit { get; set; }

    [XmlAttribute]
    public string WLT { get; set; }

    [XmlAttribute]
    public string Value { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="officialCommunicationType")]
public class OfficialCommunicationType
{
    [XmlElement("Decision")]
    public OffComJuryDecisionType Decision { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="flagBearerType")]
public class FlagBearerType
{
    [XmlElement("Flagbearer")]
    public Collection<FlagbearerType> Flagbearer { get; set; }

    [XmlAttribute]
    public string Organisation { get; set; }

    [XmlAttribute(DataType="integer")]
    public string Order { get; set; }

    [XmlAttribute]
    public string Volunteer { get; set; }

    [XmlAttribute]
    public string Comment { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="configsType")]
public class ConfigsType
{
    [XmlElement("Config")]
    public Collection<ConfigType> Config { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="brokenRecordType")]
public class BrokenRecordType
{
    [XmlElement("RecordType")]
    public Collection<BrokenRecordTypeType> RecordType { get; set; }

    [XmlAttribute]
    public string Code { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="bracketCompetitorPlaceType")]
public class BracketCompetitorPlaceType
{
    [XmlElement("PreviousUnit")]
    public BracketPreviousUnitType PreviousUnit { get; set; }

    [XmlElement("Competitor")]
    public CompetitorResultsType Competitor { get; set; }

    [XmlAttribute]
    public string Pos { get; set; }

    [XmlAttribute]
    public string Code { get; set; }

    [XmlAttribute]
    public string StartOrder { get; set; }

    [XmlAttribute]
    public string WLT { get; set; }

    [XmlAttribute]
    public string Rank { get; set; }

    [XmlAttribute]
    public string Result { get; set; }

    [XmlAttribute]
    public string Diff { get; set; }

    [XmlAttribute]
    public string QualificationMark { get; set; }

    [XmlAttribute]
    public string IRM { get; set; }

    [XmlAttribute]
    public string StrikeOut { get; set; }

    [XmlAttribute]
    public string PhotoFinish { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="configType")]
public class ConfigType
{
    [XmlElement("ExtendedConfig")]
    public Collection<ExtendedConfigType> ExtendedConfig { get; set; }

    [XmlAttribute]
    public string Unit { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extendedConfigType")]
public class ExtendedConfigType
{
    [XmlAttribute]
    public string Type { get; set; }

    [XmlAttribute]
    public string Code { get; set; }

    [XmlAttribute]
    public string Pos { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="recordBrokenDataType")]
public class RecordBrokenDataType
{
    [XmlElement("Competitor")]
    public CompetitorRecordBrokenType Competitor { get; set; }

    [XmlElement("Extension")]
    public Collection<ExtendedDataType> Extension { get; set; }

    [XmlAttribute(DataType="integer")]
    public string Order { get; set; }

    [XmlAttribute]
    public string Equalled { get; set; }

    [XmlAttribute]
    public string Unconfirmed { get; set; }

    [XmlAttribute]
    public string Historical { get; set; }

    [XmlAttribute]
    public string Current { get; set; }

    [XmlAttribute]
    public string Reinstated { get; set; }

    [XmlAttribute]
    public string Date { get; set; }

    [XmlAttribute]
    public string Time { get; set; }

    [XmlAttribute]
    public string Result { get; set; }

    [XmlAttribute]
    public string Unit { get; set; }

    [XmlAttribute]
    public string Place { get; set; }

    [XmlAttribute]
    public string Competition { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="presenterType")]
public class PresenterType
{
    [XmlElement("Description")]
    public PresenterDescriptionType Description { get; set; }

    [XmlElement("Detail")]
    public Collection<PresenterDetailType> Detail { get; set; }

    [XmlAttribute]
    public string Code { get; set; }

    [XmlAttribute]
    public string Function { get; set; }

    [XmlAttribute(DataType="integer")]
    public string Order { get; set; }

    [XmlAttribute(AttributeName="MedalRank")]
    public int _MedalRank { get; set; }

    [XmlIgnore]
    public bool _MedalRankSpecified { get; set; }

    /// <summary>The medal rank; null when the attribute is absent.</summary>
    [XmlIgnore]
    public int? MedalRank
    {
        get => _MedalRankSpecified ? _MedalRank : null;
        set
        {
            _MedalRankSpecified = value.HasValue;
            _MedalRank = value.GetValueOrDefault();
        }
    }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="competitorRecordBrokenType")]
public class CompetitorRecordBrokenType
{
    [XmlElement("Composition")]
    public CompositionRecordBrokenType Composition { get; set; }

    [XmlAttribute]
    public string Code { get; set; }

    [XmlAttribute]
    public string Type { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="brokenRecordTypeType")]
public class BrokenRecordTypeType
{
    [XmlElement("RecordData")]
    public Collection<RecordBrokenDataType> RecordData { get; set; }

    [XmlAttribute]
    public string RecordType { get; set; }

    [XmlAttribute]
    public string Subcode { get; set; }

    [XmlAttribute]
    public string Shared { get; set; }

    [XmlAttribute]
    public string NotEstablished { get; set; }
}


[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="officialType")]
public class OfficialType
{
    [XmlAttribute]
    public string Code { get; set; }

    [XmlAttribute]
    public string Function { get; set; }

    [XmlAttribute(DataType="integer")]
    public string Order { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="flagbearerType")]
public class FlagbearerType
{
    [XmlElement("Description")]
    public AthleteDescriptionType Description { get; set; }

    [XmlElement("Detail")]
    public FlagbearerDetailType Detail { get; set; }

    [XmlAttribute]
    public string Code { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="flagbearerDetailType")]
public class FlagbearerDetailType
{
    [XmlAttribute]
    public string Discipline { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="presenterDescriptionType")]
public class PresenterDescriptionType
{
    [XmlAttribute]
    public string GivenName { get; set; }

    [XmlAttribute]
    public string FamilyName { get; set; }

    [XmlAttribute]
    public string Gender { get; set; }

    [XmlAttribute]
    public string Nationality { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="presenterDetailType")]
public class PresenterDetailType
{
    [XmlAttribute]
    public string Language { get; set; }

    [XmlAttribute]
    public string PresenterName { get; set; }

    [XmlAttribute]
    public string LongPresenterName { get; set; }

    [XmlAttribute]
    public string Role { get; set; }

    [XmlAttribute]
    public string LongRole { get; set; }

    [XmlAttribute]
    public string Highlight { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="compositionRecordBrokenType")]
public class CompositionRecordBrokenType
{
    [XmlElement("Athlete")]
    public Collection<AthleteRecordBrokenType> Athlete { get; set; }
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="unitActionType")]
public class UnitActionType
{
    [XmlArrayItem("Official", IsNullable=false)]
    public Collection<OfficialType> Officials { get; set; }

    [XmlElement("Competitor")]
    public Collection<CompetitorResultsType> Competitor { get; set; }

    [XmlAttribute]
    public string Id { get; set; }

    [XmlAttribute]
    public string PId { get; set; }

    [XmlAttribute]
    public string Order { get; set; }

    [XmlAttribute]
    public string Period { get; set; }

    [XmlAttribute]
    public string When { get; set; }

    [XmlAttribute]
    public string Action { get; set; }

    [XmlAttribute]
    public string ActionAdd { get; set; }

    [XmlAttribute]
    public string ActionDesc { get; set; }

    [XmlAttribute]
    public string Comment { get; set; }

    [XmlAttribute]
    public string Result { get; set; }

    [XmlAttribute]
    public string ScoreH { get; set; }

    [XmlAttribute]
    public string ScoreA { get; set; }

    [XmlAttribute]
    public string LeadH { get; set; }

    [XmlAttribute]
    public string LeadA { get; set; }

    [XmlAttribute]
    public string SO_H { get; set; }

    [XmlAttribute]
    public string SO_A { get; set; }

    [XmlAttribute]
    public string X { get; set; }

    [XmlAttribute]
    public string Y { get; set; }

    [XmlAttribute]
    public string Z { get; set; }

    [XmlAttribute]
    public string Loc { get; set; }

    [XmlAttribute]
    public string Rally { get; set; }

    [XmlAttribute]
    public string Line { get; set; }

    [XmlAttribute]
    public string Win { get; set; }

    [XmlAttribute]
    public string Speed { get; set; }

    [XmlAttribute]
    public string TimeStamp { get; set; }
}
