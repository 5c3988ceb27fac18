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
  [XmlType(TypeName = "extBracketItemsType")]
  public class ExtBracketItemsType
  {

    private Collection<ExtBracketItemType> extBracketItemField;

    [XmlElement("ExtBracketItem")]
    public Collection<ExtBracketItemType> ExtBracketItem
    {
      get
      {
        return this.extBracketItemField;
      }
      set
      {
        this.extBracketItemField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtBracketItem()
    {
      return this.ExtBracketItem != null && this.ExtBracketItem.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extCompPlacesType")]
  public class ExtCompPlacesType
  {

    private Collection<ExtCompPlaceType> extCompPlaceField;

    [XmlElement("ExtCompPlace")]
    public Collection<ExtCompPlaceType> ExtCompPlace
    {
      get
      {
        return this.extCompPlaceField;
      }
      set
      {
        this.extCompPlaceField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtCompPlace()
    {
      return this.ExtCompPlace != null && this.ExtCompPlace.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extBracketCompsType")]
  public class ExtBracketCompsType
  {

    private Collection<ExtCompPlaceType> extBracketCompField;

    [XmlElement("ExtBracketComp")]
    public Collection<ExtCompPlaceType> ExtBracketComp
    {
      get
      {
        return this.extBracketCompField;
      }
      set
      {
        this.extBracketCompField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtBracketComp()
    {
      return this.ExtBracketComp != null && this.ExtBracketComp.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "globalStatsItemsType")]
  public class GlobalStatsItemsType
  {
    private Collection<GlobalStatsItemType> statsItemField;

    [XmlElement("StatsItem")]
    public Collection<GlobalStatsItemType> StatsItem
    {
      get
      {
        return this.statsItemField;
      }
      set
      {
        this.statsItemField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeStatsItem()
    {
      return this.StatsItem != null && this.StatsItem.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "statsItemsType")]
  public class StatsItemsType
  {
    private Collection<StatsItemType> statsItemField;

    [XmlElement("StatsItem")]
    public Collection<StatsItemType> StatsItem
    {
      get
      {
        return this.statsItemField;
      }
      set
      {
        this.statsItemField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeStatsItem()
    {
      return this.StatsItem != null && this.StatsItem.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "officialsMedalType")]
  public class OfficialsMedalType
  {

    private Collection<OfficialMedalType> officialField;

    [XmlElement("Official")]
    public Collection<OfficialMedalType> Official
    {
      get
      {
        return this.officialField;
      }
      set
      {
        this.officialField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeOfficial()
    {
      return this.Official != null && this.Official.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "offComExtendedCommsType")]
  public class OffComExtendedCommsType
  {

    private Collection<OffComExtendedCommType> extendedCommField;

    [XmlElement("ExtendedComm")]
    public Collection<OffComExtendedCommType> ExtendedComm
    {
      get
      {
        return this.extendedCommField;
      }
      set
      {
        this.extendedCommField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedComm()
    {
      return this.ExtendedComm != null && this.ExtendedComm.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "teamcompositionType")]
  public class TeamcompositionType
  {

    private Collection<TeamofteamscompositionType> teamField;

    [XmlElement("Team")]
    public Collection<TeamofteamscompositionType> Team
    {
      get
      {
        return this.teamField;
      }
      set
      {
        this.teamField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeTeam()
    {
      return this.Team != null && this.Team.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extConditionsType")]
  public class ExtConditionsType
  {

    private Collection<ExtConditionType> extendedConditionField;

    [XmlElement("ExtendedCondition")]
    public Collection<ExtConditionType> ExtendedCondition
    {
      get
      {
        return this.extendedConditionField;
      }
      set
      {
        this.extendedConditionField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedCondition()
    {
      return this.ExtendedCondition != null && this.ExtendedCondition.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "medalSummaryType")]
  public class MedalSummaryType
  {

    private Collection<MedalNumberType> medalNumberField;

    [XmlElement("MedalNumber")]
    public Collection<MedalNumberType> MedalNumber
    {
      get
      {
        return this.medalNumberField;
      }
      set
      {
        this.medalNumberField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeMedalNumber()
    {
      return this.MedalNumber != null && this.MedalNumber.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "medalTableType")]
  public class MedalTableType
  {

    private Collection<MedalLineType> medalLineField;

    [XmlElement("MedalLine")]
    public Collection<MedalLineType> MedalLine
    {
      get
      {
        return this.medalLineField;
      }
      set
      {
        this.medalLineField = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeMedalLine()
    {
      return this.MedalLine != null && this.MedalLine.Count > 0;
    }
  }

#pragma warning restore 8618

}
