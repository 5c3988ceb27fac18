using ServiceContracts.Events.Officials;
using System.Windows.Media.Imaging;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary>
/// Wrapper for official view
/// </summary>
public class OfficialWrapper : SegmentOfficialDto
{
    #region Public properties

    /// <summary>
    /// Display function
    /// </summary>
    public string DisplayFunction { get; set; }

    /// <summary>
    /// Flag
    /// </summary>
    public BitmapImage Flag { get; set; }

    #endregion
}
