/*
 * Exception whose message is already finished text; ReplaceHubExceptionHandler returns it after
 * rendering.
 */
namespace MelbeVex.Ui.Infrastructure.ExceptionHandling
{
  using System;

  [Serializable]
  public class LocalizedException : Exception
  {
    public LocalizedException(string formattedMessage) : base(formattedMessage)
    {

    }
  }
}
