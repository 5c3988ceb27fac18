/*
 * Holds one team as XmlSerializer reads it from XML, keeping some attributes as raw text and
 * converting numeric or yes/no attributes on entry. Each converted value pairs an [XmlIgnore]
 * typed property with a public AsText string property bound to the attribute. The serializer calls
 * the setter, which parses the text, and the getter turns the typed value back into text when
 * writing. Categories Cat1 through Cat8 each carry the same seven numeric attributes plus a status
 * string. Nested Team_Pct and TeamMember_List elements fill the extended data and the member list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos;

#nullable enable

/// <summary>
/// XmlSerializer only assigns members whose attribute is present, so any missing attribute leaves
/// its member at the default: null for strings, 0 for ints and false for bools.
/// </summary>
public class OsisTeam
{
    /// <summary>
    /// Plain string fields take the attribute text unchanged; XmlSerializer binds public fields as
    /// well as properties.
    /// </summary>
    [XmlAttribute("ID")]
    public string? Id;

    [XmlAttribute("Status")]
    public string? Status;

    /// <summary>
    /// Per-category status stays text. The member names pair Cat8 with ice dance final, Cat4 with
    /// ice dance qualification, Cat6 and Cat2 with ladies, Cat5 and Cat1 with men, and Cat7 and
    /// Cat3 with pairs, final before qualification.
    /// </summary>
    [XmlAttribute("Cat8_Status")]
    public string? IceDanceFinalStatus;

    [XmlAttribute("Cat4_Status")]
    public string? IceDanceQualificationStatus;

    [XmlAttribute("Cat6_Status")]
    public string? LadiesFinalStatus;

    [XmlAttribute("Cat2_Status")]
    public string? LadiesQualificationStatus;

    [XmlAttribute("Cat5_Status")]
    public string? MenFinalStatus;

    [XmlAttribute("Cat1_Status")]
    public string? MenQualificationStatus;

    [XmlAttribute("Cat7_Status")]
    public string? PairsFinalStatus;

    [XmlAttribute("Cat3_Status")]
    public string? PairsQualificationStatus;

    /// <summary>
    /// Filled from a Team_Pct child element; OsisTeamExtended reads only that element's RegNum
    /// attribute.
    /// </summary>
    [XmlElement("Team_Pct")]
    public OsisTeamExtended? Extended { get; set; }

    /// <summary>
    /// Members come from TeamMember children nested inside one TeamMember_List wrapper element.
    /// IsNullable = false means a null list is left out when writing rather than written as an
    /// xsi:nil element.
    /// </summary>
    [XmlArray("TeamMember_List", IsNullable = false)]
    [XmlArrayItem("TeamMember", IsNullable = false)]
    public List<OsisTeamMember>? TeamMembers { get; set; }

    /// <summary>
    /// Typed value behind the Index attribute; XmlIgnore stops the serializer from also writing it
    /// as an element of its own.
    /// </summary>
    [XmlIgnore]
    public int Index { get; set; }

    /// <summary>
    /// XmlSerializer binds the attribute to this string property through its public getter and
    /// setter. The setter parses through Helper.ConvertToInt, and the getter writes the current int
    /// with ToString, so an Index of 4 is written as "4".
    /// </summary>
    [XmlAttribute("Index")]
    public string IndexAsText
    {
        get => Index.ToString();
        set => Index = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Set only through IsAlreadyRankedAsText when reading; it stays false if the AlreadyRanked
    /// attribute is absent.
    /// </summary>
    [XmlIgnore]
    public bool IsAlreadyRanked { get; set; }

    [XmlAttribute("AlreadyRanked")]
    public string IsAlreadyRankedAsText
    {
        // Writes bool.ToString text, "True" or "False".
        get => IsAlreadyRanked.ToString();
        // Only the exact text "1" gives true. "0", "true", " 1" or "01" give false, because Equals
        // is an ordinal, case-sensitive comparison. The IsNullOrEmpty test comes first, so a null
        // value never reaches Equals.
        set => IsAlreadyRanked = !string.IsNullOrEmpty(value) && value.Equals("1");
    }

    [XmlIgnore]
    public bool IsQualified { get; set; }

    /// <summary>
    /// The attribute name is lower case, and XmlSerializer matches attribute names
    /// case-sensitively, so "Qualified" would not bind here.
    /// </summary>
    [XmlAttribute("qualified")]
    public string IsQualifiedAsText
    {
        get => IsQualified.ToString();
        // Only the exact text "88" gives true; any other value, including "1", an empty string or
        // null, gives false.
        set => IsQualified = !string.IsNullOrEmpty(value) && value.Equals("88");
    }

    [XmlIgnore]
    public int Points { get; set; }

    /// <summary>
    /// Team-level Points, parsed like Index; the per-category points below are separate attributes
    /// with their own properties.
    /// </summary>
    [XmlAttribute("Points")]
    public string PointsAsText
    {
        get => Points.ToString();
        set => Points = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int Rank { get; set; }

    /// <summary>
    /// Team-level Rank attribute; the setter parses it through Helper.ConvertToInt, and the getter
    /// writes it back with ToString, so a Rank of 3 becomes "3".
    /// </summary>
    [XmlAttribute("Rank")]
    public string RankAsText
    {
        get => Rank.ToString();
        set => Rank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat8 block, ice dance final. Every category repeats the same seven ints, each an [XmlIgnore]
    /// property filled through its AsText partner: Index, the intermediate IIndex, IPoints and
    /// IRank, PAR_Result, Points and Rank.
    /// </summary>
    [XmlIgnore]
    public int IceDanceFinalIndex { get; set; }

    [XmlAttribute("Cat8_Index")]
    public string IceDanceFinalIndexAsText
    {
        get => IceDanceFinalIndex.ToString();
        set => IceDanceFinalIndex = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Receives the Cat8_IIndex value through the AsText setter below.
    /// </summary>
    public int IceDanceFinalIntermediateIndex { get; set; }

    [XmlAttribute("Cat8_IIndex")]
    public string IceDanceFinalIntermediateIndexAsText
    {
        get => IceDanceFinalIntermediateIndex.ToString();
        set => IceDanceFinalIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceFinalIntermediatePoints { get; set; }

    /// <summary>
    /// The "I" prefix in attribute names marks the intermediate values. Cat8_IPoints is kept apart
    /// from Cat8_Points, and either can be present without the other.
    /// </summary>
    [XmlAttribute("Cat8_IPoints")]
    public string IceDanceFinalIntermediatePointsAsText
    {
        get => IceDanceFinalIntermediatePoints.ToString();
        set => IceDanceFinalIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceFinalIntermediateRank { get; set; }

    [XmlAttribute("Cat8_IRank")]
    public string IceDanceFinalIntermediateRankAsText
    {
        get => IceDanceFinalIntermediateRank.ToString();
        set => IceDanceFinalIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceFinalParticipant { get; set; }

    /// <summary>
    /// Each category's PAR_Result attribute is parsed into an int named Participant.
    /// </summary>
    [XmlAttribute("Cat8_PAR_Result")]
    public string IceDanceFinalParticipantAsText
    {
        get => IceDanceFinalParticipant.ToString();
        set => IceDanceFinalParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceFinalPoints { get; set; }

    /// <summary>
    /// Category points for Cat8, held apart from the team-level Points above.
    /// </summary>
    [XmlAttribute("Cat8_Points")]
    public string IceDanceFinalPointsAsText
    {
        get => IceDanceFinalPoints.ToString();
        set => IceDanceFinalPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceFinalRank { get; set; }

    /// <summary>
    /// Category rank for Cat8, held apart from the team-level Rank and from the intermediate
    /// Cat8_IRank.
    /// </summary>
    [XmlAttribute("Cat8_Rank")]
    public string IceDanceFinalRankAsText
    {
        get => IceDanceFinalRank.ToString();
        set => IceDanceFinalRank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat4 block, ice dance qualification, with the same seven attributes and parsing as the Cat8
    /// block.
    /// </summary>
    [XmlIgnore]
    public int IceDanceQualificationIndex { get; set; }

    [XmlAttribute("Cat4_Index")]
    public string IceDanceQualificationIndexAsText
    {
        get => IceDanceQualificationIndex.ToString();
        set => IceDanceQualificationIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceQualificationIntermediateIndex { get; set; }

    /// <summary>
    /// The property name leaves out "Index", unlike the other IIndex properties, but it still binds
    /// Cat4_IIndex and fills IceDanceQualificationIntermediateIndex.
    /// </summary>
    [XmlAttribute("Cat4_IIndex")]
    public string IceDanceQualificationIntermediateAsText
    {
        get => IceDanceQualificationIntermediateIndex.ToString();
        set => IceDanceQualificationIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceQualificationIntermediatePoints { get; set; }

    [XmlAttribute("Cat4_IPoints")]
    public string IceDanceQualificationIntermediatePointsAsText
    {
        get => IceDanceQualificationIntermediatePoints.ToString();
        set => IceDanceQualificationIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceQualificationIntermediateRank { get; set; }

    [XmlAttribute("Cat4_IRank")]
    public string IceDanceQualificationIntermediateRankAsText
    {
        get => IceDanceQualificationIntermediateRank.ToString();
        set => IceDanceQualificationIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceQualificationParticipant { get; set; }

    /// <summary>
    /// Cat4_PAR_Result parsed through Helper.ConvertToInt into IceDanceQualificationParticipant.
    /// </summary>
    [XmlAttribute("Cat4_PAR_Result")]
    public string IceDanceQualificationParticipantAsText
    {
        get => IceDanceQualificationParticipant.ToString();
        set => IceDanceQualificationParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceQualificationPoints { get; set; }

    [XmlAttribute("Cat4_Points")]
    public string IceDanceQualificationPointsAsText
    {
        get => IceDanceQualificationPoints.ToString();
        set => IceDanceQualificationPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int IceDanceQualificationRank { get; set; }

    [XmlAttribute("Cat4_Rank")]
    public string IceDanceQualificationRankAsText
    {
        get => IceDanceQualificationRank.ToString();
        set => IceDanceQualificationRank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat6 block, ladies final, with the same seven attributes as the other categories.
    /// </summary>
    [XmlIgnore]
    public int LadiesFinalIndex { get; set; }

    [XmlAttribute("Cat6_Index")]
    public string LadiesFinalIndexAsText
    {
        get => LadiesFinalIndex.ToString();
        set => LadiesFinalIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesFinalIntermediateIndex { get; set; }

    [XmlAttribute("Cat6_IIndex")]
    public string LadiesFinalIntermediateIndexAsText
    {
        get => LadiesFinalIntermediateIndex.ToString();
        set => LadiesFinalIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesFinalIntermediatePoints { get; set; }

    [XmlAttribute("Cat6_IPoints")]
    public string LadiesFinalIntermediatePointsAsText
    {
        get => LadiesFinalIntermediatePoints.ToString();
        set => LadiesFinalIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesFinalIntermediateRank { get; set; }

    /// <summary>
    /// Intermediate rank for Cat6; like every setter here, it assigns whatever Helper.ConvertToInt
    /// returns for the text.
    /// </summary>
    [XmlAttribute("Cat6_IRank")]
    public string LadiesFinalIntermediateRankAsText
    {
        get => LadiesFinalIntermediateRank.ToString();
        set => LadiesFinalIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesFinalParticipant { get; set; }

    [XmlAttribute("Cat6_PAR_Result")]
    public string LadiesFinalParticipantAsText
    {
        get => LadiesFinalParticipant.ToString();
        set => LadiesFinalParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesFinalPoints { get; set; }

    [XmlAttribute("Cat6_Points")]
    public string LadiesFinalPointsAsText
    {
        get => LadiesFinalPoints.ToString();
        set => LadiesFinalPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesFinalRank { get; set; }

    [XmlAttribute("Cat6_Rank")]
    public string LadiesFinalRankAsText
    {
        get => LadiesFinalRank.ToString();
        set => LadiesFinalRank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat2 block, ladies qualification, the qualification counterpart of Cat6.
    /// </summary>
    [XmlIgnore]
    public int LadiesQualificationIndex { get; set; }

    [XmlAttribute("Cat2_Index")]
    public string LadiesQualificationIndexAsText
    {
        get => LadiesQualificationIndex.ToString();
        set => LadiesQualificationIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesQualificationIntermediateIndex { get; set; }

    [XmlAttribute("Cat2_IIndex")]
    public string LadiesQualificationIntermediateIndexAsText
    {
        get => LadiesQualificationIntermediateIndex.ToString();
        set => LadiesQualificationIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesQualificationIntermediatePoints { get; set; }

    [XmlAttribute("Cat2_IPoints")]
    public string LadiesQualificationIntermediatePointsAsText
    {
        get => LadiesQualificationIntermediatePoints.ToString();
        set => LadiesQualificationIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesQualificationIntermediateRank { get; set; }

    [XmlAttribute("Cat2_IRank")]
    public string LadiesQualificationIntermediateRankAsText
    {
        get => LadiesQualificationIntermediateRank.ToString();
        set => LadiesQualificationIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesQualificationParticipant { get; set; }

    /// <summary>
    /// Cat2_PAR_Result parsed into LadiesQualificationParticipant.
    /// </summary>
    [XmlAttribute("Cat2_PAR_Result")]
    public string LadiesQualificationParticipantAsText
    {
        get => LadiesQualificationParticipant.ToString();
        set => LadiesQualificationParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesQualificationPoints { get; set; }

    [XmlAttribute("Cat2_Points")]
    public string LadiesQualificationPointsAsText
    {
        get => LadiesQualificationPoints.ToString();
        set => LadiesQualificationPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int LadiesQualificationRank { get; set; }

    [XmlAttribute("Cat2_Rank")]
    public string LadiesQualificationRankAsText
    {
        get => LadiesQualificationRank.ToString();
        set => LadiesQualificationRank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat5 block, men final, with the same seven attributes.
    /// </summary>
    [XmlIgnore]
    public int MenFinalIndex { get; set; }

    [XmlAttribute("Cat5_Index")]
    public string MenFinalIndexAsText
    {
        get => MenFinalIndex.ToString();
        set => MenFinalIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenFinalIntermediateIndex { get; set; }

    [XmlAttribute("Cat5_IIndex")]
    public string MenFinalIntermediateIndexAsText
    {
        get => MenFinalIntermediateIndex.ToString();
        set => MenFinalIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenFinalIntermediatePoints { get; set; }

    [XmlAttribute("Cat5_IPoints")]
    public string MenFinalIntermediatePointsAsText
    {
        get => MenFinalIntermediatePoints.ToString();
        set => MenFinalIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenFinalIntermediateRank { get; set; }

    [XmlAttribute("Cat5_IRank")]
    public string MenFinalIntermediateRankAsText
    {
        get => MenFinalIntermediateRank.ToString();
        set => MenFinalIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenFinalParticipant { get; set; }

    /// <summary>
    /// Cat5_PAR_Result parsed into MenFinalParticipant.
    /// </summary>
    [XmlAttribute("Cat5_PAR_Result")]
    public string MenFinalParticipantAsText
    {
        get => MenFinalParticipant.ToString();
        set => MenFinalParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenFinalPoints { get; set; }

    [XmlAttribute("Cat5_Points")]
    public string MenFinalPointsAsText
    {
        get => MenFinalPoints.ToString();
        set => MenFinalPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenFinalRank { get; set; }

    [XmlAttribute("Cat5_Rank")]
    public string MenFinalRankAsText
    {
        get => MenFinalRank.ToString();
        set => MenFinalRank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat1 block, men qualification, the qualification counterpart of Cat5.
    /// </summary>
    [XmlIgnore]
    public int MenQualificationIndex { get; set; }

    [XmlAttribute("Cat1_Index")]
    public string MenQualificationIndexAsText
    {
        get => MenQualificationIndex.ToString();
        set => MenQualificationIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenQualificationIntermediateIndex { get; set; }

    [XmlAttribute("Cat1_IIndex")]
    public string MenQualificationIntermediateIndexAsText
    {
        get => MenQualificationIntermediateIndex.ToString();
        set => MenQualificationIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenQualificationIntermediatePoints { get; set; }

    [XmlAttribute("Cat1_IPoints")]
    public string MenQualificationIntermediatePointsAsText
    {
        get => MenQualificationIntermediatePoints.ToString();
        set => MenQualificationIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenQualificationIntermediateRank { get; set; }

    [XmlAttribute("Cat1_IRank")]
    public string MenQualificationIntermediateRankAsText
    {
        get => MenQualificationIntermediateRank.ToString();
        set => MenQualificationIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenQualificationParticipant { get; set; }

    [XmlAttribute("Cat1_PAR_Result")]
    public string MenQualificationParticipantAsText
    {
        get => MenQualificationParticipant.ToString();
        set => MenQualificationParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenQualificationPoints { get; set; }

    /// <summary>
    /// Cat1_Points goes to MenQualificationPoints, separate from Cat1_IPoints above and from the
    /// team-level Points.
    /// </summary>
    [XmlAttribute("Cat1_Points")]
    public string MenQualificationPointsAsText
    {
        get => MenQualificationPoints.ToString();
        set => MenQualificationPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int MenQualificationRank { get; set; }

    [XmlAttribute("Cat1_Rank")]
    public string MenQualificationRankAsText
    {
        get => MenQualificationRank.ToString();
        set => MenQualificationRank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat7 block, pairs final, with the same seven attributes.
    /// </summary>
    [XmlIgnore]
    public int PairsFinalIndex { get; set; }

    [XmlAttribute("Cat7_Index")]
    public string PairsFinalIndexAsText
    {
        get => PairsFinalIndex.ToString();
        set => PairsFinalIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsFinalIntermediateIndex { get; set; }

    [XmlAttribute("Cat7_IIndex")]
    public string PairsFinalIntermediateIndexAsText
    {
        get => PairsFinalIntermediateIndex.ToString();
        set => PairsFinalIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsFinalIntermediatePoints { get; set; }

    [XmlAttribute("Cat7_IPoints")]
    public string PairsFinalIntermediatePointsAsText
    {
        get => PairsFinalIntermediatePoints.ToString();
        set => PairsFinalIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsFinalIntermediateRank { get; set; }

    [XmlAttribute("Cat7_IRank")]
    public string PairsFinalIntermediateRankAsText
    {
        get => PairsFinalIntermediateRank.ToString();
        set => PairsFinalIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsFinalParticipant { get; set; }

    /// <summary>
    /// Cat7_PAR_Result parsed into PairsFinalParticipant.
    /// </summary>
    [XmlAttribute("Cat7_PAR_Result")]
    public string PairsFinalParticipantAsText
    {
        get => PairsFinalParticipant.ToString();
        set => PairsFinalParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsFinalPoints { get; set; }

    [XmlAttribute("Cat7_Points")]
    public string PairsFinalPointsAsText
    {
        get => PairsFinalPoints.ToString();
        set => PairsFinalPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsFinalRank { get; set; }

    [XmlAttribute("Cat7_Rank")]
    public string PairsFinalRankAsText
    {
        get => PairsFinalRank.ToString();
        set => PairsFinalRank = Helper.ConvertToInt(value);
    }

    /// <summary>
    /// Cat3 block, pairs qualification, the qualification counterpart of Cat7 and the last category
    /// group.
    /// </summary>
    [XmlIgnore]
    public int PairsQualificationIndex { get; set; }

    [XmlAttribute("Cat3_Index")]
    public string PairsQualificationIndexAsText
    {
        get => PairsQualificationIndex.ToString();
        set => PairsQualificationIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsQualificationIntermediateIndex { get; set; }

    [XmlAttribute("Cat3_IIndex")]
    public string PairsQualificationIntermediateIndexAsText
    {
        get => PairsQualificationIntermediateIndex.ToString();
        set => PairsQualificationIntermediateIndex = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsQualificationIntermediatePoints { get; set; }

    [XmlAttribute("Cat3_IPoints")]
    public string PairsQualificationIntermediatePointsAsText
    {
        get => PairsQualificationIntermediatePoints.ToString();
        set => PairsQualificationIntermediatePoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsQualificationIntermediateRank { get; set; }

    [XmlAttribute("Cat3_IRank")]
    public string PairsQualificationIntermediateRankAsText
    {
        get => PairsQualificationIntermediateRank.ToString();
        set => PairsQualificationIntermediateRank = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsQualificationParticipant { get; set; }

    /// <summary>
    /// Cat3_PAR_Result parsed into PairsQualificationParticipant.
    /// </summary>
    [XmlAttribute("Cat3_PAR_Result")]
    public string PairsQualificationParticipantAsText
    {
        get => PairsQualificationParticipant.ToString();
        set => PairsQualificationParticipant = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsQualificationPoints { get; set; }

    [XmlAttribute("Cat3_Points")]
    public string PairsQualificationPointsAsText
    {
        get => PairsQualificationPoints.ToString();
        set => PairsQualificationPoints = Helper.ConvertToInt(value);
    }

    [XmlIgnore]
    public int PairsQualificationRank { get; set; }

    /// <summary>
    /// Cat3_Rank, the last numeric attribute. A new category would need its own [XmlIgnore] int and
    /// AsText pair for each of the seven attributes, plus a status field.
    /// </summary>
    [XmlAttribute("Cat3_Rank")]
    public string PairsQualificationRankAsText
    {
        get => PairsQualificationRank.ToString();
        set => PairsQualificationRank = Helper.ConvertToInt(value);
    }
}
