/*
 * Exception handler that turns a SignalR HubException into a LocalizedException. The message comes
 * from the ErrorCodes resources in the current thread culture, and parameters taken from the hub
 * error are filled in as a string template.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using Antlr4.StringTemplate;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using ServiceContracts.Properties;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Infrastructure.ExceptionHandling
{
  public class ReplaceHubExceptionHandler : IExceptionHandler
  {
    public Exception HandleException(Exception exception, Guid handlingInstanceId)
    {
      var hubException = exception as HubException;

      // Any other exception yields a plain untranslated exception rather than null.
      if (hubException == null)
        return new Exception("Could not be translated");

      string localizedId;
      IDictionary<string, string> neededParameters;
      var exceptionMessage = HubExceptionHelper.GetDataFromException(hubException, out localizedId, out neededParameters);

      var resourceManager = new ResourceManager(typeof(ErrorCodes));
      var culture = Thread.CurrentThread.CurrentCulture;
      var formattedMessageTemplate = exceptionMessage;
      // Without a resource id, the hub's own message serves as the template; an id missing from
      // the resources falls back to the E0000 entry.
      if (!string.IsNullOrEmpty(localizedId))
      {
        formattedMessageTemplate = resourceManager.GetString(localizedId, culture) ?? resourceManager.GetString("E0000", culture);
      }

      var localizedMessageTemplate = new Template(formattedMessageTemplate);
      if (neededParameters != null)
      {
        foreach (var parameter in neededParameters)
        {
          localizedMessageTemplate.Add(parameter.Key, parameter.Value);
        }
      }
      var message = localizedMessageTemplate.Render();

      return new LocalizedException(message);
    }
  }
}
