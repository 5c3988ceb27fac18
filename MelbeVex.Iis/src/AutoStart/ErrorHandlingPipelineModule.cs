/*
 * Adds SignalR hub pipeline checks for incoming calls. Before a hub method runs, each argument is
 * validated with Enterprise Library validation, and the call is refused with a HubException if any
 * rule fails. When a hub method throws, the error is logged and handed to the "ExceptionShielding"
 * exception policy.
 */
using MelbeVex.Infrastructure.Common;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System;
using System.Diagnostics.CodeAnalysis;

namespace MelbeVex.Iis.AutoStart
{
    /// <summary>
    /// This class creates an exception handling for the signal r interface for the backend
    /// </summary>
    public class ErrorHandlingPipelineModule : HubPipelineModule
    {
        #region Properties

        public ILoggingWrapper Logger { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each argument gets a validator built from its runtime type, and all of them write into
        /// one shared ValidationResults, so a failure in any one argument rejects the whole call.
        /// The base result is taken first and is returned unchanged when every argument passes.
        /// </summary>
        protected override bool OnBeforeIncoming(IHubIncomingInvokerContext context)
        {
            var result = base.OnBeforeIncoming(context);
            var validationResult = new ValidationResults();

            foreach (var arg in context.Args)
            {
                var validator = ValidationFactory.CreateValidator(arg.GetType());
                validator.Validate(arg, validationResult);
            }

            if (!validationResult.IsValid)
            {
                throw new HubException("The Request is not Valid.");
            }

            return result;
        }

        /// <summary>
        /// The base handler is reached only when logging or the policy call itself throws; that new
        /// exception then replaces the original error before it is passed on.
        /// </summary>
        protected override void OnIncomingError(ExceptionContext exceptionContext, IHubIncomingInvokerContext invokerContext)
        {
            try
            {
                Logger.Error(exceptionContext.Error, exceptionContext.Error.Message ?? "");
                ExceptionPolicy.HandleException(exceptionContext.Error, "ExceptionShielding");
            }
            catch (Exception exception)
            {
                //hide the crash that there is a missing parameter 
                //if you hide the exception you can't see where you have the error yet
                Console.WriteLine("=> Exception " + exceptionContext.Error.Message);
                if (exceptionContext.Error.InnerException != null)
                {
                    Console.WriteLine("=> InnerException " + exceptionContext.Error.InnerException.Message);
                }

                exceptionContext.Error = exception;
                base.OnIncomingError(exceptionContext, invokerContext);
            }
        }

        #endregion
    }
}
