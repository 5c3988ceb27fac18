/*
 * Seasons numbered upward by one from 1, with None at 0 so that an unset field means no season;
 * each member carries its display text as a Description.
 */
using System.ComponentModel;

namespace ServiceContracts.Events
{
    public enum Season
    {
        [Description("None")]
        None = 0,

        [Description("Season 2016/17")]
        Season1617 = 1,

        [Description("Season 2017/18")]
        Season1718 = 2,

        [Description("Season 2018/19")]
        Season1819 = 3,

        [Description("Season 2019/20")]
        Season1920 = 4,

        [Description("Season 2020/21")]
        Season2021 = 5,

        [Description("Season 2021/22")]
        Season2122 = 6,

        [Description("Season 2022/23")]
        Season2223 = 7,

        [Description("Season 2023/24")]
        Season2324 = 8,

        [Description("Season 2024/25")]
        Season2425 = 9,

        [Description("Season 2025/26")]
        Season2526 = 10,

        /// <summary>
        /// A new season goes after the last member with the next value, so stored numbers stay
        /// stable.
        /// </summary>
        [Description("Season 2026/27")]
        Season2627 = 11
    }
}
