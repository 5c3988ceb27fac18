/*
 * View model for the team standings page. It carries the header texts for category and segment
 * columns, the row list of TeamResultEntry, and flags that switch columns, rows and status notes
 * on or off.
 */
using System.Collections.Generic;

namespace MelbeVex.Website.Models;

public class TeamStandingModel
{
    public IList<string> CategoryHeaderNames { get; set; }
    public string ClassColor { get; set; }
    /// <summary>
    /// Four availability flags, numbered 1 to 4 like the first four final-points columns of a row.
    /// </summary>
    public bool IsAvailable1 { get; set; }
    public bool IsAvailable2 { get; set; }
    public bool IsAvailable3 { get; set; }
    public bool IsAvailable4 { get; set; }
    /// <summary>
    /// Disqualification, withdrawal and qualification status are held as separate flags, not one
    /// status value.
    /// </summary>
    public bool IsDisqualified { get; set; }
    public bool IsDisqualifiedForUnsportsmanlike { get; set; }
    public bool IsFinal { get; set; }
    public bool IsQualificationFinished { get; set; }
    public bool IsTeamQualified { get; set; }
    public bool IsWithdrawn { get; set; }
    public IList<string> SegmentHeaderNames { get; set; }
    public bool ShowClub { get; set; }
    public bool ShowNation { get; set; }
    public bool ShowQualified { get; set; }
    public bool ShowSecondRow { get; set; }
    public IList<TeamResultEntry> TeamResults { get; set; }
}
