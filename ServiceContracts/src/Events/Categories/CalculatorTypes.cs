/*
 * Calculation modes with display names; Default is 0, followed by four named modes numbered 1 to
 * 4.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Categories
{
    public enum CalculatorTypes
    {
        [Description("Default")]
        Default,

        [Description("Singles And Pairs")]
        SinglesAndPairs,

        [Description("Ice Dance")]
        IceDance,

        [Description("Synchronized Skating")]
        SynchronizedSkating,

        [Description("Solo Ice Dance")]
        SoloIceDance
    }
}
