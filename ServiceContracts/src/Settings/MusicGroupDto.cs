/*
 * Music groups by discipline with explicit numbers 0 to 5 and Description texts for display.
 */
namespace ServiceContracts.Settings
{
    public enum MusicGroupDto
    {
        /// <summary>
        /// The value 0 displays as Not assigned rather than its member name None.
        /// </summary>
        [System.ComponentModel.Description("Not assigned")]
        None = 0,
        [System.ComponentModel.Description("Single Skating")]
        Singles = 1,
        [System.ComponentModel.Description("Pairs Skating")]
        Pairs = 2,
        [System.ComponentModel.Description("Ice Dance")]
        IceDance = 3,
        [System.ComponentModel.Description("Solo Ice Dance")]
        SoloIceDance = 4,
        [System.ComponentModel.Description("Synchronized Skating")]
        SynchronizedSkating = 5
    }
}
