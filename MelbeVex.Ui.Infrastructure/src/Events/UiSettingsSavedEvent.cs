namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used to notify components which have been already instanciated that the settings file has changed
  ///   and that they have to reread the settings file
  /// </summary>
  public class UiSettingsSavedEvent : PubSubEvent<bool>
  {
  }
}
