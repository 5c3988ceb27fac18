/*
 * Category types with display descriptions, numbered from 0 in declared order.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Categories
{
    public enum CategoryTypeDto
    {
        [Description("Men")]
        Men,

        /// <summary>
        /// The member is named Ladies but its Description is Women, so its display text and its
        /// name differ.
        /// </summary>
        [Description("Women")]
        Ladies,

        [Description("Pairs")]
        Pairs,

        [Description("Ice Dance")]
        IceDance,

        [Description("Synchronized Skating")]
        SynchronizedSkating,

        [Description("Solo Ice Dance")]
        SoloIceDance,

        [Description("US Singles")]
        UsSingles,

        [Description("US Couples")]
        UsCouples,

        [Description("US Teams")]
        UsTeams
    }
}
