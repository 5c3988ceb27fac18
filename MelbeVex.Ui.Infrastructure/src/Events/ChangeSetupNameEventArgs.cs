/*
 * Payload that holds the new name for a setup name change.
 */
namespace MelbeVex.Ui.Infrastructure.Events
{
  public class ChangeSetupNameEventArgs
  {
    public string Name { get; set; }
  }
}
