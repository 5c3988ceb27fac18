/*
 * Competition levels with display descriptions, numbered 0 to 10 in declared order, with Senior
 * first.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Categories
{
    public enum Level
    {
        [Description("Senior")]
        Senior,

        [Description("Junior")]
        Junior,

        [Description("Senior Elite 12")]
        SeniorElite12,

        [Description("Advanced Novice")]
        AdvancedNovice,

        [Description("Intermediate Novice")]
        IntermediateNovice,

        [Description("Basic Novice")]
        BasicNovice,

        [Description("Adult")]
        Adult,

        [Description("Mixed Age")]
        MixedAge,

        [Description("Masters")]
        Masters,

        [Description("Custom")]
        Custom,

        /// <summary>
        /// IceDance is the only member without a Description attribute, so a lookup of its
        /// description finds none.
        /// </summary>
        IceDance,
    }
}
