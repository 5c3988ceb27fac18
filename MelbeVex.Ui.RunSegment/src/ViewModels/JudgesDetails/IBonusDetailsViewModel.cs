/*
 * Read-write bonus and variety bonus amounts for the judges' details.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public interface IBonusDetailsViewModel
    {
        #region Properties

        decimal Bonus { get; set; }
        decimal VarietyBonus { get; set; }

        #endregion
    }
}
