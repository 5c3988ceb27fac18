/*
 * Exposes only the club collection; reloading is available on ClubProvider itself.
 */
using System.Collections.ObjectModel;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Infrastructure
{
    public interface IClubProvider
    {
        ObservableCollection<ClubDto> Clubs { get; }
    }
}
