/*
 * Publishes StatusBarEvent messages through the Prism event aggregator. Each method sends a new
 * StatusBarEventInfo, and its Duration tells subscribers what to do. Clear hides the status, and
 * ProgressUpdate carries only a progress value. ShowStatus passes the caller's duration, with an
 * indeterminate bar by default.
 */
namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  public class StatusBarHelper : IStatusBarHelper
  {
    /// <summary>
    /// Static, so every helper instance publishes through the aggregator given to the most recently
    /// constructed one.
    /// </summary>
    private static IEventAggregator _eventAggregator;

    public StatusBarHelper(IEventAggregator eventAggregator)
    {
      _eventAggregator = eventAggregator;
    }

    public void HideStatus()
    {
      _eventAggregator.GetEvent<StatusBarEvent>()
        .Publish(new StatusBarEventInfo {Duration = StatusBarDuration.Clear});
    }

    public void ShowStatus(string message, StatusBarDuration duration,
      ProgressBarAppearance appearance = ProgressBarAppearance.Indeterminate)
    {
      _eventAggregator.GetEvent<StatusBarEvent>()
        .Publish(new StatusBarEventInfo {ProgressBarAppearance = appearance, Message = message, Duration = duration});
    }

    public void UpdateProgress(double progress)
    {
      _eventAggregator.GetEvent<StatusBarEvent>()
        .Publish(new StatusBarEventInfo {Duration = StatusBarDuration.ProgressUpdate, Progress = progress});
    }
  }
}
