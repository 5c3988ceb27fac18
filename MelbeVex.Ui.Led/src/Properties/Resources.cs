namespace MelbeVex.Ui.Led.Properties
{
    /// <summary>
    /// The LED settings page's texts.
    /// </summary>
    internal static class Resources
    {
        internal static string NoPortsFound => "No ports found";
    }
}
