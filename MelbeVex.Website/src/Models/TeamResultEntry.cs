/*
 * Holds one row of the team standings table, with every displayed value as a preformatted string
 * and flags for empty cells. The row has eight final-points columns and eight qualification-points
 * columns, but empty flags exist only for the first four final columns.
 */
namespace MelbeVex.Website.Models;

public class TeamResultEntry
{
    /// <summary>
    /// Holds a CSS class name for the row.
    /// </summary>
    public string ClassColor { get; set; }
    public bool IsPointsFinalEmpty1 { get; set; }
    public bool IsPointsFinalEmpty2 { get; set; }
    public bool IsPointsFinalEmpty3 { get; set; }
    public bool IsPointsFinalEmpty4 { get; set; }
    public string NationFlagLink { get; set; }
    public string Noc { get; set; }
    public string PointsFinal1 { get; set; }
    public string PointsFinal2 { get; set; }
    public string PointsFinal3 { get; set; }
    public string PointsFinal4 { get; set; }
    public string PointsFinal5 { get; set; }
    public string PointsFinal6 { get; set; }
    public string PointsFinal7 { get; set; }
    public string PointsFinal8 { get; set; }
    public string PointsQualification1 { get; set; }
    public string PointsQualification2 { get; set; }
    public string PointsQualification3 { get; set; }
    public string PointsQualification4 { get; set; }
    public string PointsQualification5 { get; set; }
    public string PointsQualification6 { get; set; }
    public string PointsQualification7 { get; set; }
    public string PointsQualification8 { get; set; }
    /// <summary>
    /// QualifiedForFinal is a string, not a bool.
    /// </summary>
    public string QualifiedForFinal { get; set; }
    public string Rank { get; set; }
    public string TeamName { get; set; }
    public string TotalPoints { get; set; }
}
