namespace MelbeVex.Infrastructure.DomainModel.Competition;

/// <summary>
/// The numbers are stored values and differ from ValidationYear: Season1617 is 1 while Year1617 is
/// 2. Seasons before 2016/17 are negative, so they compare below Season1617; between -1 and 1 there
/// was no room left, so ThirteenFourteen and FourteenFifteen also compare below Season04/Season09.
/// </summary>
public enum Season
{
    None = 0,
    Season1617 = 1,
    Season1718 = 2,
    Season1819 = 3,
    Season1920 = 4,
    Season2021 = 5,
    Season2122 = 6,
    Season2223 = 7,
    Season2324 = 8,
    Season2425 = 9,
    Season2526 = 10,
    Season2627 = 11,
    Season04 = -2,
    Season09 = -1,
    ThirteenFourteen = -4,
    FourteenFifteen = -3,
}
