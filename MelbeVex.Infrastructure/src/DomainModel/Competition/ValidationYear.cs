/*
 * Validation rule years, one per season, with Description date ranges; the values run from 0
 * without gaps, so a later year compares higher. Year1617 is 2 while Season1617 is 1, so the two
 * enums cannot be converted by a plain cast.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum ValidationYear
{
    [Description("None")] None = 0,
    [Description("2014-2015")] Year1415 = 1,
    [Description("2016-2017")] Year1617 = 2,
    [Description("2017-2018")] Year1718 = 3,
    [Description("2018-2019")] Year1819 = 4,
    [Description("2019-2020")] Year1920 = 5,
    [Description("2020-2021")] Year2021 = 6,
    [Description("2021-2022")] Year2122 = 7,
    [Description("2022-2023")] Year2223 = 8,
    [Description("2023-2024")] Year2324 = 9,
    [Description("2024-2025")] Year2425 = 10,
    [Description("2025-2026")] Year2526 = 11,
    [Description("2026-2027")] Year2627 = 12
}
