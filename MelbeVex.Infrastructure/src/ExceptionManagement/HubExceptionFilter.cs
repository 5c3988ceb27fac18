/*
 * SignalR hub filter that passes hub method calls through. On any exception it rethrows a hub
 * exception built by HubExceptionHelper, carrying the message, the same error code
 * GlobalExceptionHandler would assign, and the exception's Data entries as strings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.SignalR;

namespace MelbeVex.Infrastructure.ExceptionManagement;

public class HubExceptionFilter : IHubFilter
{
    public async ValueTask<object> InvokeMethodAsync(
        HubInvocationContext context,
        Func<HubInvocationContext, ValueTask<object>> next)
    {
        try
        {
            return await next(context);
        }
        catch (System.Exception ex)
        {
            var errorCode = GlobalExceptionHandler.ResolveErrorCode(ex);
            var data = new Dictionary<string, string>();
            foreach (System.Collections.DictionaryEntry entry in ex.Data)
            {
                // Keys and values are turned into text, and a null value becomes empty. A later
                // key with the same text overwrites an earlier one.
                data[entry.Key.ToString() ?? string.Empty] = entry.Value?.ToString() ?? string.Empty;
            }
            // Passes null rather than an empty dictionary when Data had no entries.
            throw HubExceptionHelper.CreateException($"Error: {ex.Message}", errorCode, data.Count > 0 ? data : null);
        }
    }
}
