/*
 * Runs DataAnnotations validation on every non-null argument of a hub call before the method
 * executes, rejecting the whole call on the first invalid argument.
 */
using Microsoft.AspNetCore.SignalR;
using System.ComponentModel.DataAnnotations;

namespace MelbeVex.Backend.AutoStart
{
    public class ValidationHubFilter : IHubFilter
    {
        public async ValueTask<object> InvokeMethodAsync(
            HubInvocationContext invocationContext,
            Func<HubInvocationContext, ValueTask<object>> next)
        {
            foreach (var arg in invocationContext.HubMethodArguments)
            {
                if (arg == null) continue;

                var results = new List<ValidationResult>();
                var context = new ValidationContext(arg);
                // validateAllProperties checks every attribute, not just Required.
                if (!System.ComponentModel.DataAnnotations.Validator.TryValidateObject(arg, context, results, validateAllProperties: true))
                {
                    var errors = string.Join("; ", results.Select(r => r.ErrorMessage));

                    // Two failing messages "A" and "B" on type Foo in method Save give "Save: The
                    // request is not valid. Foo: A; B".
                    throw new HubException($"{invocationContext.HubMethodName}: The request is not valid. {arg.GetType().Name}: {errors}");
                }
            }

            return await next(invocationContext);
        }
    }
}
