/*
 * Enterprise Library exception handler that replaces any exception with a SignalR HubException.
 * The new exception carries a fixed formatted message and the original exception's Data
 * dictionary, after the server log file path has been added to that dictionary.
 */
using System;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Common.Utility;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace MelbeVex.Infrastructure.ExceptionManagement
{
    public class DefaultExceptionResolver : IExceptionHandler
    {
        private readonly IStringResolver _exceptionMessage;

        public DefaultExceptionResolver(string exceptionMessage)
        {
            _exceptionMessage = new ConstantStringResolver(exceptionMessage);
        }

        public System.Exception HandleException(System.Exception exception, Guid handlingInstanceId)
        {
            // FormatExceptionMessage fills a handling-instance token in the text with the id, if
            // the text has one.
            string message = ExceptionUtility.FormatExceptionMessage(_exceptionMessage.GetString(), handlingInstanceId);
            // Data.Add throws on a duplicate key, so an exception that already has ServerLogPath
            // fails here.
            exception.Data.Add("ServerLogPath", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "logfile.log"));
            return (System.Exception)Activator.CreateInstance(typeof(Microsoft.AspNet.SignalR.HubException), message, exception.Data);
        }
    }
}
