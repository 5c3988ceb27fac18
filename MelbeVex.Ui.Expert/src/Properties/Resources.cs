namespace MelbeVex.Ui.Expert.Properties
{
    /// <summary>
    /// The texts the judge on/off control shows after a message to all judges.
    /// </summary>
    internal static class Resources
    {
        internal static string AllJudgesOff => "All judges off";

        internal static string AllJudgesOn => "All judges on";
    }
}
