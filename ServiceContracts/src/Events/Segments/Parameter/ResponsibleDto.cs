/*
 * Who decides a segment parameter: referee, technical panel, majority, or FsManager, whose display
 * text is Automatic.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments.Parameter
{
    public enum ResponsibleDto
    {
        [Description("Referee")]
        Referee,

        [Description("Technical Panel")]
        TechnicalPanel,

        [Description("Automatic")]
        FsManager,

        [Description("Majority")]
        Majority,
    }
}
