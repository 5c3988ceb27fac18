/*
 * Named usage categories for network settings, numbered zero upward in declaration order.
 */
namespace DradeZa.Feed.Infrastructure.Models.NetworkSettings
{
    public enum NetworkSettingsUsage
    {
        /// <summary>
        /// Being zero, this is the value of an unassigned field.
        /// </summary>
        UNDEFINED,
        METACHANNEL,
        TSF_DATA,
        ALL,
        FILE_TRANSFER
    }
}
