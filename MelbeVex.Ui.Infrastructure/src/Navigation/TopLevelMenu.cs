/*
 * Enumerates the top-level menus. Each member carries a Description attribute holding its name as
 * readable words with spaces, such as Basic Data for BasicData.
 */
using System.ComponentModel;

namespace MelbeVex.Ui.Infrastructure.Navigation
{
    public enum TopLevelMenu
    {
        [Description("Basic Data")]
        BasicData,
        [Description("Event Data")]
        EventData,
        [Description("Run Segment")]
        RunSegment,
        [Description("Settings")]
        Settings,
        [Description("Outputs")]
        Outputs,
    }
}
