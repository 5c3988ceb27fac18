/*
 * Exposes only the nation collection; reloading is available on NationProvider itself.
 */
using System.Collections.ObjectModel;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Infrastructure
{
    public interface INationProvider
    {
        ObservableCollection<NationDto> Nations { get; }
    }
}
