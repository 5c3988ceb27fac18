namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "resultItemType")]
    public class ResultItemType
    {
        public ResultItemResultType Result { get; set; }

        [XmlAttribute()]
        public string Unit { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Order { get; set; }
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "resultItemResultType")]
    public class ResultItemResultType
    {
        [XmlArrayItem("ExtendedResult", IsNullable = false)]
        public Collection<ExtendedResultsDataType> ExtendedResults { get; set; }

        [XmlArrayItem("RecordIndicator", IsNullable = false)]
        public Collection<RecordIndicatorType> RecordIndicators { get; set; }

        [XmlAttribute()]
        public string Rank { get; set; }

        [XmlAttribute(AttributeName = "RankEqual")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RankEqualType _RankEqual { get; set; }
        [XmlIgnore]
        public RankEqualType? RankEqual {
            get => _RankEqualSpecified ? _RankEqual : null;
            set { 
                if (value != null) {
                     _RankEqual = (RankEqualType)value;
                    _RankEqualSpecified = true;
                } else {
                     _RankEqualSpecified = false;
                }
            }
        }

        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _RankEqualSpecified { get; set; }

        [XmlAttribute()]
        public string ResultType { get; set; }

        [XmlAttribute(AttributeName = "Unchecked")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public UncheckedType _Unchecked { get; set; }
        [XmlIgnore]
        public UncheckedType? Unchecked {
            get => _UncheckedSpecified ? _Unchecked : null;
            set {
                if (value != null) {
                     _Unchecked = (UncheckedType)value;
                    _UncheckedSpecified = true;
                } else {
                     _UncheckedSpecified = false;
                }
            }
        }

        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _UncheckedSpecified { get; set; }

        [XmlAttribute()]
        public string Result { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Played { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Won { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Lost { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Tied { get; set; }

        [XmlAttribute()]
        public string ResultPoints { get; set; }

        [XmlAttribute()]
        public string IRM { get; set; }

        [XmlAttribute()]
        public string QualificationMark { get; set; }

        [XmlAttribute()]
        public string Diff { get; set; }

        [XmlAttribute()]
        public string WLT { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string SortOrder { get; set; }

        [XmlAttribute()]
        public string StartOrder { get; set; }

        [XmlAttribute()]
        public string StartSortOrder { get; set; }

        [XmlAttribute()]
        public string Pty { get; set; }

        [XmlAttribute(AttributeName = "PhotoFinish")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public EvaluatedPendingType _PhotoFinish { get; set; }
        [XmlIgnore]
        public EvaluatedPendingType? PhotoFinish {
            get => _PhotoFinishSpecified ? _PhotoFinish : null;
            set {
                if (value != null) {
                     _PhotoFinish = (EvaluatedPendingType)value;
                    _PhotoFinishSpecified = true;
                } else {
                     _PhotoFinishSpecified = false;
                }
            }
        }

        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _PhotoFinishSpecified { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedResults() => ExtendedResults != null && ExtendedResults.Count > 0;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeRecordIndicators() => RecordIndicators != null && RecordIndicators.Count > 0;
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "competitorResultsType")]
    public class CompetitorResultsType
    {
        public CompetitorDescriptionType Description { get; set; }

        public string ExtCompetitor { get; set; }

        public string ExtResults { get; set; }

        [XmlArrayItem("Coach", IsNullable = false)]
        public Collection<CoachType> Coaches { get; set; }

        [XmlElement("EventUnitEntry")]
        public Collection<EventUnitEntryType> EventUnitEntry { get; set; }

        [XmlArrayItem("StatsItem", IsNullable = false)]
        public Collection<ResultStatType> StatsItems { get; set; }

        public CompositionResultsType Composition { get; set; }

        [XmlElement("Opponent")]
        public Collection<OpponentResultsType> Opponent { get; set; }

        [XmlAttribute()]
        public string Code { get; set; }

        [XmlAttribute()]
        public CompetitorTypeType Type { get; set; }

        [XmlAttribute()]
        public string Bib { get; set; }

        [XmlAttribute()]
        public string Organisation { get; set; }

        [XmlAttribute()]
        public string Current { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCoaches() => Coaches != null && Coaches.Count > 0;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEventUnitEntry() => EventUnitEntry != null && EventUnitEntry.Count > 0;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeStatsItems() => StatsItems != null && StatsItems.Count > 0;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeOpponent() => Opponent != null && Opponent.Count > 0;
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "opponentResultsType")]
    public class OpponentResultsType
    {
        [XmlArrayItem("ExtendedResult", IsNullable = false)]
        public Collection<ExtendedResultsDataType> ExtendedResults { get; set; }

        public CompetitorDescriptionType Description { get; set; }

        public CompositionResultsType Composition { get; set; }

        [XmlAttribute()]
        public string Code { get; set; }

        [XmlAttribute()]
        public CompetitorTypeType Type { get; set; }

        [XmlAttribute()]
        public string Pos { get; set; }

        [XmlAttribute()]
        public string Organisation { get; set; }

        [XmlAttribute()]
        public string Date { get; set; }

        [XmlAttribute()]
        public string Time { get; set; }

        [XmlAttribute()]
        public string Unit { get; set; }

        [XmlAttribute()]
        public string HomeAway { get; set; }

        [XmlAttribute()]
        public string Result { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlIgnore]
        public DateTimeOffset _TimeStamp { get; set; }

        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _TimeStampSpecified { get; set; }

        [XmlAttribute(AttributeName = "TimeStamp")]
        public string TimeStamp {
            get => _TimeStampSpecified ? _TimeStamp.ToString("yyyy-MM-ddTHH:mm:sszzz") : null;
            set {
     _TimeStampSpecified = value != null;
                if (value != null) {
    _TimeStamp = DateTimeOffset.Parse(value);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedResults() => ExtendedResults != null && ExtendedResults.Count > 0;
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "medalType")]
    public class MedalType
    {
        [XmlElement("Competitor")]
        public Collection<CompetitorMedalType> Competitor { get; set; }

        [XmlAttribute()]
        public SimpleMedalType Code { get; set; }

        [XmlAttribute()]
        public string Unit { get; set; }

        [XmlAttribute()]
        public string Date { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCompetitor() => Competitor != null && Competitor.Count > 0;
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "medalStandingsType")]
    public class MedalStandingsType
    {
        [XmlArrayItem("MedalNumber", IsNullable = false)]
        public Collection<MedalNumberType> MedalSummary { get; set; }

        [XmlArrayItem("MedalLine", IsNullable = false)]
        public Collection<MedalLineType> MedalsTable { get; set; }

        [XmlAttribute(AttributeName = "DateTime")]
        public string DateTime {
            get => _DateTime.ToString("yyyy-MM-ddTHH:mm:sszzz");
            set => _DateTime = DateTimeOffset.Parse(value);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlIgnore]
        public DateTimeOffset _DateTime { get; set; }

        [XmlAttribute()]
        public string LastEvent { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string TotalEvents { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string FinishedEvents { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeMedalSummary() => MedalSummary != null && MedalSummary.Count > 0;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeMedalsTable() => MedalsTable != null && MedalsTable.Count > 0;
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "medalNumberType")]
    public class MedalNumberType
    {
        [XmlAttribute()]
        public string Type { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Gold { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Silver { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Bronze { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Total { get; set; }
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "medalLineType")]
    public class MedalLineType
    {
        public MedalNumberDescriptionType Description { get; set; }

        [XmlElement("MedalNumber")]
        public Collection<MedalNumberType> MedalNumber { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Rank { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string RankTotal { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string SortRank { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string SortRankTotal { get; set; }

        [XmlAttribute()]
        public string RankEqual { get; set; }

        [XmlAttribute()]
        public string RankTotalEqual { get; set; }

        [XmlAttribute()]
        public string Organisation { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeMedalNumber() => MedalNumber != null && MedalNumber.Count > 0;
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [XmlType(TypeName = "medalNumberDescriptionType")]
    public class MedalNumberDescriptionType
    {
        [XmlAttribute()]
        public string OrganisationName { get; set; }
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class NOCBIOType
    {
        public NOCBIOLanguageType Language { get; set; }

        [XmlAttribute()]
        public string Code { get; set; }

        [XmlAttribute()]
        public string Current { get; set; }

        [XmlAttribute()]
        public string ExternalCode { get; set; }

        [XmlAttribute()]
        public string Name { get; set; }
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class NOCBIOLanguageType
    {
        public NOCBIOgInterestType GInterest { get; set; }

        public NOCBIOanthemType Anthem { get; set; }

        public NOCBIOmembershipType Membership { get; set; }

        public NOCBIOofficialsBioType Officials { get; set; }

        public NOCBIOparticipationType Participation { get; set; }

        [XmlAttribute()]
        public string Language { get; set; }
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class NOCBIOgInterestType
    {
        [XmlElement("OCFlagBearer")]
        public Collection<OCFlagBearerType> OCFlagBearer { get; set; }

        public string Highlights { get; set; }

        public string AddInformation { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeOCFlagBearer() => OCFlagBearer != null && OCFlagBearer.Count > 0;
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class OCFlagBearerType
    {
        [XmlAttribute()]
        public string Code { get; set; }
    }

    [Serializable]
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class NOCBIOanthemType
    {
        public string Title { get; set; }

        public string Composer { get; set; }

        public string Inducted { get; set; }
    }
}
