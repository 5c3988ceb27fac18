/*
 * Enterprise Library exception handler that swaps any exception for a SignalR HubException. Its
 * message is the configured text, here an error code, and its error data is the original
 * exception's Data dictionary.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Utility;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace MelbeVex.Infrastructure.ExceptionManagement
{
    public class HubExceptionResolver : IExceptionHandler
    {
        private readonly IStringResolver _exceptionMessage;

        public HubExceptionResolver(string exceptionMessage)
        {
            _exceptionMessage = new ConstantStringResolver(exceptionMessage);
        }

        public System.Exception HandleException(System.Exception exception, Guid handlingInstanceId)
        {
            // A plain code such as E0003 has no handling-instance token, so it comes back
            // unchanged and the client sees just the code.
            string message = ExceptionUtility.FormatExceptionMessage(_exceptionMessage.GetString(), handlingInstanceId);
            return (System.Exception) Activator.CreateInstance(typeof(Microsoft.AspNet.SignalR.HubException), message, exception.Data);
        }
    }
}
