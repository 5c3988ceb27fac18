/*
 * Tells whether judge data concerns elements or components.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public enum JudgeDataType
    {
        Elements,
        Components,
    }
}
