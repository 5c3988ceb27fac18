/*
 * Result states with stored numbers; Description gives the upper-case status text, e.g.
 * "START_LIST" for StartList.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

/// <summary>
/// Each Description is a fixed status text.
/// </summary>
public enum ResultStatus
{
    [Description("START_LIST")]
    StartList = 0,
    [Description("LIVE")]
    Live = 1,
    [Description("INTERMEDIATE")]
    Intermediate = 2,
    [Description("UNCONFIRMED")]
    Unconfirmed = 3,
    [Description("UNOFFICIAL")]
    Unofficial = 4,
    [Description("OFFICIAL")]
    Official = 5,
    [Description("PARTIAL")]
    Partial = 6,
    [Description("PROTESTED")]
    Protested = 7,
    [Description("PROVISIONAL")]
    Provisional = 8,
    [Description("ANNOUNCED")]
    Announced = 9,
    /// <summary>
    /// Cancelled and Finalized have no Description, so their member names are used; no member has
    /// 11.
    /// </summary>
    Cancelled = 10,
    Finalized = 12,
}
