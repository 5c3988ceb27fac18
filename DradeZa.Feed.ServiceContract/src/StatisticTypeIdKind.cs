using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values: EVENT 1, TEAM 2, INDIVIDUAL 3.
    /// </summary>
    public enum StatisticTypeIdKind
    {
        /// <summary>
        /// Undefined Statistic Type
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Event statistic
        /// </summary>
        EVENT,

        /// <summary>
        /// Team statistic
        /// </summary>
        TEAM,

        /// <summary>
        /// Individual statistic
        /// </summary>
        INDIVIDUAL
    }
}
