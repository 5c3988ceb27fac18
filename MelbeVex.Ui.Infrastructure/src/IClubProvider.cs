using ServiceContracts.Settings;
using System.Collections.ObjectModel;

namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    ///     Provide functionality to load and manage club data.
    /// </summary>
    public interface IClubProvider
    {
        /// <summary>
        /// An ObservableCollection, so bound views see changes without rebinding.
        /// </summary>
        ObservableCollection<ClubDto> Clubs { get; }

        void LoadClubs();
    }
}
