using System.ComponentModel;

namespace MelbeVex.Ui.Infrastructure.Navigation
{
    /// <summary>
    /// Description attributes hold the text for each menu entry; renaming a member leaves that text
    /// unchanged.
    /// </summary>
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

        // Names the modules give the same top menus.
        [Description("Basic Data")]
        Main = BasicData,
        [Description("Basic Data")]
        MasterData = BasicData,
        [Description("Basic Data")]
        Skaters = BasicData,
        [Description("Event Data")]
        Competition = EventData,
        [Description("Run Segment")]
        Segment = RunSegment,
        [Description("Run Segment")]
        Technical = RunSegment,
        [Description("Settings")]
        Options = Settings,
        [Description("Settings")]
        FederationZero = Settings,
        [Description("Settings")]
        More = Settings,
        [Description("Outputs")]
        Output = Outputs,
        [Description("Outputs")]
        Odf = Outputs
    }
}
