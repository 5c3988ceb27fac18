/*
 * Enumerates settings entries from General through DataBaseManagement, with values 0 to 4.
 */
namespace MelbeVex.Ui.Infrastructure.Navigation
{
    public enum SettingsOrder
    {
        General,
        Draw,
        Hovtp,
        OutputGroups,
        DataBaseManagement 
    }
}
