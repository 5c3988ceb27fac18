using System.ComponentModel;

namespace MelbeVex.Ui.Infrastructure.Events
{
    /// <summary>
    /// A single status-bar slot: each ShowStatus replaces what was shown before.
    /// </summary>
    public interface IStatusBarHelper
    {
        void HideStatus();
        /// <summary>
        /// The progress bar stays hidden unless a value is passed for appearance; without a
        /// duration the message disappears after the deferred delay.
        /// </summary>
        void ShowStatus(string message, StatusBarDuration duration = StatusBarDuration.Deferred, ProgressBarAppearance appearance = ProgressBarAppearance.Hidden);
        /// <summary>
        /// Has effect only while a progress bar is visible or indeterminate.
        /// </summary>
        void UpdateProgress(double progress);
    }
    
    public enum ProgressBarAppearance
    {
        Hidden,
        Visible,
        Indeterminate,
    }

    public enum StatusBarDuration
    {
        [Description("Keeps status bar content forever")]
        Keep,
        [Description("Immediately hide status bar information")]
        Clear,
        [Description("Only updates the progress")]
        ProgressUpdate,
        [Description("Time limited display of message (disappears after 10s)")]
        Deferred,
    }
}
