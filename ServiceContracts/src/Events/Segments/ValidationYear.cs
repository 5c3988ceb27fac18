/*
 * Rule season a segment is validated against, with None as 0 and each other member labelled by
 * season. Values follow declaration order, so Year1415 is 1 and Year1617 is 2, and inserting a
 * member shifts every later value wherever the number is stored.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum ValidationYear
    {
        [Description("None")]
        None,

        [Description("Year 2014/15")]
        Year1415,

        [Description("Year 2016/17")]
        Year1617,

        [Description("Year 2017/18")]
        Year1718,

        [Description("Year 2018/19")]
        Year1819,

        [Description("Year 2019/20")]
        Year1920,

        [Description("Year 2020/21")]
        Year2021,

        [Description("Year 2021/22")]
        Year2122,

        [Description("Year 2022/23")]
        Year2223,

        [Description("Year 2023/24")]
        Year2324,

        [Description("Year 2024/25")]
        Year2425,

        [Description("Year 2025/26")]
        Year2526,

        [Description("Year 2026/27")]
        Year2627,
    }
}
