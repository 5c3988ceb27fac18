/*
 * Enumerates basic-data screens, from people and teams through nations and elements.
 */
namespace MelbeVex.Ui.Infrastructure.Navigation
{
    public enum BasicDataOrder
    {
        People,
        Couples,
        Teams,
        SynchronizedTeams,
        Nations,
        Clubs,
        Elements
    }
}
