/*
 * Which score takes priority: the element score or the program component score.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum PriorityDto
    {
        [Description("Element score decides")]
        ElementScoreDecide,

        [Description("Program comp. decides")]
        ProgramComponentScoreDecides,
    }
}
