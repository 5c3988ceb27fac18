namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{

  // Disable warning about nullable elements not being initialized
#pragma warning disable 8618

  using System;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Xml.Serialization;

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "unitInfoCompositionType")]
  public class UnitInfoCompositionType
  {

    private Collection<UnitInfoAthleteType> athleteField;

    [XmlElement("Athlete")]
    public Collection<UnitInfoAthleteType> Athlete
    {
      get
      {
        return this.athleteField;
      }
      set
      {
        this.athleteField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeAthlete()
    {
      return this.Athlete != null && this.Athlete.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extendedResultsType")]
  public class ExtendedResultsType
  {
    private Collection<ExtendedResultsDataType> extendedResultField;

    [XmlElement("ExtendedResult")]
    public Collection<ExtendedResultsDataType> ExtendedResult
    {
      get
      {
        return this.extendedResultField;
      }
      set
      {
        this.extendedResultField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedResult()
    {
      return this.ExtendedResult != null && this.ExtendedResult.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extendedPeriodsType")]
  public class ExtendedPeriodsType
  {

    private Collection<ExtendedPeriodType> extendedPeriodField;

    [XmlElement("ExtendedPeriod")]
    public Collection<ExtendedPeriodType> ExtendedPeriod
    {
      get
      {
        return this.extendedPeriodField;
      }
      set
      {
        this.extendedPeriodField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedPeriod()
    {
      return this.ExtendedPeriod != null && this.ExtendedPeriod.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extBracketAthsType")]
  public class ExtBracketAthsType
  {

    private Collection<ExtCompPlaceType> extBracketAthField;

    [XmlElement("ExtBracketAth")]
    public Collection<ExtCompPlaceType> ExtBracketAth
    {
      get
      {
        return this.extBracketAthField;
      }
      set
      {
        this.extBracketAthField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtBracketAth()
    {
      return this.ExtBracketAth != null && this.ExtBracketAth.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extAthMedalsType")]
  public class ExtAthMedalsType
  {

    private Collection<ExtendedDataType> extAthMedalField;

    [XmlElement("ExtAthMedal")]
    public Collection<ExtendedDataType> ExtAthMedal
    {
      get
      {
        return this.extAthMedalField;
      }
      set
      {
        this.extAthMedalField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtAthMedal()
    {
      return this.ExtAthMedal != null && this.ExtAthMedal.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extCompMedalsType")]
  public class ExtCompMedalsType
  {

    private Collection<ExtendedDataType> extCompMedalField;

    [XmlElement("ExtCompMedal")]
    public Collection<ExtendedDataType> ExtCompMedal
    {
      get
      {
        return this.extCompMedalField;
      }
      set
      {
        this.extCompMedalField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtCompMedal()
    {
      return this.ExtCompMedal != null && this.ExtCompMedal.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "teamofteamsathleteType")]
  public class TeamofteamsathleteType
  {

    private Collection<TeamofteamsathleteResultsType> athleteField;

    [XmlElement("Athlete")]
    public Collection<TeamofteamsathleteResultsType> Athlete
    {
      get
      {
        return this.athleteField;
      }
      set
      {
        this.athleteField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeAthlete()
    {
      return this.Athlete != null && this.Athlete.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extRecordsBrokenType")]
  public class ExtRecordsBrokenType
  {

    private Collection<ExtRecordBrokenType> extRecordField;

    [XmlElement("ExtRecord")]
    public Collection<ExtRecordBrokenType> ExtRecord
    {
      get
      {
        return this.extRecordField;
      }
      set
      {
        this.extRecordField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtRecord()
    {
      return this.ExtRecord != null && this.ExtRecord.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "coachesType")]
  public class CoachesType
  {

    private Collection<CoachType> coachField;

    [XmlElement("Coach")]
    public Collection<CoachType> Coach
    {
      get
      {
        return this.coachField;
      }
      set
      {
        this.coachField = value;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeCoach()
    {
      return this.Coach != null && this.Coach.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "recordIndicatorsType")]
  public class RecordIndicatorsType
  {

    private Collection<RecordIndicatorType> recordIndicatorField;

    [XmlElement("RecordIndicator")]
    public Collection<RecordIndicatorType> RecordIndicator
    {
      get
      {
        return this.recordIndicatorField;
      }
      set
      {
        this.recordIndicatorField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeRecordIndicator()
    {
      return this.RecordIndicator != null && this.RecordIndicator.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "resultItemsType")]
  public class ResultItemsType
  {

    private Collection<ResultItemType> resultItemField;

    [XmlElement("ResultItem")]
    public Collection<ResultItemType> ResultItem
    {
      get
      {
        return this.resultItemField;
      }
      set
      {
        this.resultItemField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeResultItem()
    {
      return this.ResultItem != null && this.ResultItem.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "scheduleStartListType")]
  public class ScheduleStartListType
  {
    private Collection<ScheduleStartType> startField;

    [XmlElement("Start")]
    public Collection<ScheduleStartType> Start
    {
      get
      {
        return this.startField;
      }
      set
      {
        this.startField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeStart()
    {
      return this.Start != null && this.Start.Count > 0;
    }
  }

#pragma warning restore 8618

}
