/*
 * Single query reporting whether judge scores may currently be shown.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public interface IJudgeScored
    {
        #region Functions

        bool CanShowScores();
        #endregion
    }
}
