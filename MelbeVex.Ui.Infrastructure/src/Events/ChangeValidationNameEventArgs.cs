/*
 * Payload that holds the new name for a validation name change.
 */
namespace MelbeVex.Ui.Infrastructure.Events
{
  public class ChangeValidationNameEventArgs
  {
    public string Name { get; set; }
  }
}
