using ServiceContracts.Settings;
using System.Collections.ObjectModel;

namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    ///     Provide functionality to load and manage nation data.
    /// </summary>
    public interface INationProvider
    {
        /// <summary>
        /// An ObservableCollection, so bound views see changes without rebinding.
        /// </summary>
        ObservableCollection<NationDto> Nations { get; }

        void LoadNations();
    }
}
