/*
 * Draw grouping with Description texts. Three of the texts hold pipe-separated variants for
 * skaters, couples and teams, while Master, New and Withdrawn carry no Description, and the values
 * run 0 to 9 without gaps.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum DrawGroup
{
    [Description("Not grouped")] None = 0,
    [Description("Last Group to Skate")] LaterGroup = 1,
    [Description("Second Last Group to Skate")] SecondLaterGroup = 2,
    [Description("Remaining Skaters|Remaining Couples|Remaining Teams")] LaterGroupRemaining = 3,
    [Description("Skaters Ranked|Couples Ranked|Teams Ranked")] EarlierGroupRanked = 4,
    [Description("Skaters Not Ranked|Couples Not Ranked|Teams Not Ranked")] EarlierGroupNotRanked = 5,
    [Description("Draw Group")] DrawGroup = 6,
    Master = 7,
    New = 8,
    Withdrawn = 9
}
