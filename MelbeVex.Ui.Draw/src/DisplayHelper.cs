namespace MelbeVex.Ui.Draw
{
    /// <summary>
    /// Readable names for the monitors the draw screens are shown on.
    /// </summary>
    public static class DisplayHelper
    {
        /// <summary>
        /// Windows names a monitor like "\\.\DISPLAY2"; the prefix is dropped, so this gives
        /// "DISPLAY2". Null gives an empty string.
        /// </summary>
        public static string GetDisplayName(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName))
            {
                return string.Empty;
            }

            return deviceName.StartsWith(@"\\.\") ? deviceName.Substring(4) : deviceName;
        }
    }
}
