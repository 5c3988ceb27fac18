/*
 * Payload of StatusBarEvent: a message, a duration mode, a progress value and a bar appearance.
 * StatusBarHelper fills only the fields each call needs.
 */
namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  public class StatusBarEventInfo
  {
    public StatusBarDuration Duration { get; set; }

    public string Message { get; set; }

    public double Progress { get; set; }

    public ProgressBarAppearance ProgressBarAppearance { get; set; }
  }

  public class StatusBarEvent : PubSubEvent<StatusBarEventInfo>
  {
  }
}
