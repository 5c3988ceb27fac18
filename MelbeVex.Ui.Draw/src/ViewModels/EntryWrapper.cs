using ServiceContracts.Events.Entries;
using System.Windows.Media.Imaging;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary>
/// Wrapper around the save entry dto
/// </summary>
public class EntryWrapper : SaveEntryDto
{
    #region Public properties

    /// <summary>
    /// flag
    /// </summary>
    public BitmapImage Flag { get; set; }

    #endregion
}
