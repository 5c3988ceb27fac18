/*
 * Packs an error code and a string dictionary into the text of a HubException and unpacks them
 * again. The layout is: message, the error code marker, the code, the data separator, then the
 * dictionary as JSON. Both sides must use these same marker strings, which split the text at their
 * first occurrence.
 */
using Microsoft.AspNetCore.SignalR;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace ServiceContracts.SignalR
{
    public static class HubExceptionHelper
    {
        private const string ERROR_CODE_TEXT = ". The following error code was raised: ";
        private const string DATA_SEPARATOR = "§$§";

        /// <summary>
        /// For example, ("Not found", "E1", {"id":"5"}) gives "Not found. The following error code
        /// was raised: E1§$§{"id":"5"}". A null message becomes empty, and a null or empty code
        /// omits the marker. A payload that fails to serialize is silently left out.
        /// </summary>
        public static HubException CreateException(string message, string errorCode, IDictionary<string, string> payLoad = null)
        {
            message ??= string.Empty;
            
            if (!string.IsNullOrEmpty(errorCode))
                message += ERROR_CODE_TEXT + errorCode;

            if (payLoad != null)
            {
                try
                {
                    var payLoadString = JsonSerializer.Serialize(payLoad);
                    message += DATA_SEPARATOR + payLoadString;
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return new HubException(message);
        }

        /// <summary>
        /// Returns the message text before the markers and sets errorCode and payLoad, or leaves
        /// them null when absent. A null exception yields null. If the JSON fails to parse, payLoad
        /// stays null; with no code present, the whole message is then returned, separator
        /// included.
        /// </summary>
        public static string GetDataFromException(HubException hubException, out string errorCode, out IDictionary<string, string> payLoad)
        {
            errorCode = null;
            payLoad = null;
            var message = hubException?.Message;
            var result = message;

            if (message != null)
            {
                var foundErrorCodeInMessage = false;
                if (message.Contains(ERROR_CODE_TEXT))
                {
                    // The code is the text after the first code marker, cut at the separator when
                    // one follows.
                    var errorCodeAndPayLoad = message.Substring(message.IndexOf(ERROR_CODE_TEXT, StringComparison.Ordinal) + ERROR_CODE_TEXT.Length);
                    errorCode = errorCodeAndPayLoad.Contains(DATA_SEPARATOR)
                        ? errorCodeAndPayLoad.Substring(0, errorCodeAndPayLoad.IndexOf(DATA_SEPARATOR, StringComparison.Ordinal))
                        : errorCodeAndPayLoad;
                    result = message.Substring(0, message.IndexOf(ERROR_CODE_TEXT, StringComparison.Ordinal));
                    foundErrorCodeInMessage = true;
                }

                if (message.Contains(DATA_SEPARATOR))
                {
                    try
                    {
                        var payLoadString = message.Substring(message.IndexOf(DATA_SEPARATOR, StringComparison.Ordinal) + DATA_SEPARATOR.Length);
                        payLoad = JsonSerializer.Deserialize<Dictionary<string, string>>(payLoadString);

                        // When a code was found, the result already stops before the code marker,
                        // which comes before the separator.
                        if (!foundErrorCodeInMessage)
                        {
                            result = message.Substring(0, message.IndexOf(DATA_SEPARATOR, StringComparison.Ordinal));
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                }
            }

            return result;
        }
    }
}
