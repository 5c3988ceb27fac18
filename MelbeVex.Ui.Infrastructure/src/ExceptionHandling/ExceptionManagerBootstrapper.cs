/*
 * Configures Enterprise Library logging and exception handling in code. BootstrapEnterpriseLibrary
 * first builds a logging setup whose one source, "General", writes to the Windows event log and to
 * a flat file, and installs it as the global log writer. It then registers three exception
 * policies, whose logging handlers write through that writer under the same category. Each policy
 * maps exception types to a chain of handlers and a post-handling action. The library picks the
 * most specific matching type, so under the UI policy a SecurityException is logged and rethrown,
 * while any other exception is only logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace MelbeVex.Ui.Infrastructure.ExceptionHandling
{
  public static class ExceptionManagerBootstrapper
  {
    /// <summary>
    /// Meant to run once before any policy is used: both global setters get true, which makes the
    /// library refuse a second registration.
    /// </summary>
    public static void BootstrapEnterpriseLibrary()
    {
      // Load the logging configuration and exception handling configuration from code
      var loggingConfig = BuildLoggingConfig();
      var logWriter = new LogWriter(loggingConfig);
      // Has to come before the policy list, because each LoggingExceptionHandler below captures
      // Logger.Writer when it is constructed.
      Logger.SetLogWriter(logWriter, true);

      // Within an entry, each handler works on the output of the one before it. In the unhandled
      // policy, a HubException is first replaced by a localized exception, and that replacement is
      // what gets logged and then thrown. In the service policy, a SecurityException is logged and
      // then swapped for a new one with the message "Unauthorized Access".
      var configPolicies = new List<ExceptionPolicyDefinition>
      {
        new ExceptionPolicyDefinition(PolicyNames.UiPolicy, new[]
        {
          new ExceptionPolicyEntry(typeof(Exception), PostHandlingAction.None, new IExceptionHandler[]
          {
            new LoggingExceptionHandler("General", 100, TraceEventType.Error,
              "Enterprise Library Exception Handling", 0, typeof(TextExceptionFormatter), Logger.Writer)
          }),
          new ExceptionPolicyEntry(typeof(SecurityException), PostHandlingAction.NotifyRethrow, new IExceptionHandler[]
          {
            new LoggingExceptionHandler("General", 100, TraceEventType.Error, "SecurityException in UI Layer", 0, typeof(TextExceptionFormatter), Logger.Writer)
          })
        }),

        new ExceptionPolicyDefinition(PolicyNames.UnhandledException, new[]
        {
          new ExceptionPolicyEntry(typeof(Exception), PostHandlingAction.NotifyRethrow, new IExceptionHandler[]
          {
            new LoggingExceptionHandler("General", 100, TraceEventType.Error,
              "Unhandled Policy Exception Handling", 0, typeof(TextExceptionFormatter), Logger.Writer)
          }),
          new ExceptionPolicyEntry(typeof(HubException), PostHandlingAction.ThrowNewException, new IExceptionHandler[]
          {
            new ReplaceHubExceptionHandler(),
            new LoggingExceptionHandler("General", 100, TraceEventType.Error,
              "Security Exception in Service Layer", 0, typeof(TextExceptionFormatter), Logger.Writer)
          })
        }),

        new ExceptionPolicyDefinition(PolicyNames.ServicePolicy, new[]
        {
          new ExceptionPolicyEntry(typeof(SecurityException), PostHandlingAction.ThrowNewException, new IExceptionHandler[]
          {
            new LoggingExceptionHandler("General", 100, TraceEventType.Error,
              "Security Exception in Service Layer", 0, typeof(TextExceptionFormatter), Logger.Writer),
            new ReplaceHandler("Unauthorized Access", typeof(SecurityException))
          }),

          new ExceptionPolicyEntry(typeof(HubException), PostHandlingAction.ThrowNewException, new IExceptionHandler[]
          {
            new LoggingExceptionHandler("General", 100, TraceEventType.Error,
              "Security Exception in Service Layer", 0, typeof(TextExceptionFormatter), Logger.Writer)
          })

        })
      };

      var configSource = new ExceptionManager(configPolicies);
      ExceptionPolicy.SetExceptionManager(configSource, true);
    }

    /// <summary>
    /// Builds one text format, a file listener with dashed header and footer lines, and an event
    /// log listener for the local machine.
    /// </summary>
    private static LoggingConfiguration BuildLoggingConfig()
    {
      // Create the destinations
      var formatter = new TextFormatter(@"Timestamp: {timestamp}{newline}
Message: {message}{newline}Category: {category}{newline}
Priority: {priority}{newline}EventId: {eventid}{newline}
Severity: {severity}{newline}Title:{title}{newline}
Machine: {localMachine}{newline}
App Domain: {localAppDomain}{newline}
ProcessId: {localProcessId}{newline}
Process Name: {localProcessName}{newline}
Thread Name: {threadName}{newline}
Win32 ThreadId: {win32ThreadId}{newline}
Extended Properties: {dictionary({key} - {value}{newline})}");

      var flatFileTraceListener = new FlatFileTraceListener(@"C:\Temp\Puzzler.log", "----------------------------------------", "----------------------------------------", formatter);

      var log = new EventLog("Application", ".", "Enterprise Library Logging");
      var eventLogTraceListener = new FormattedEventLogTraceListener(log);

      var loggingConfig = new LoggingConfiguration();
      // The General source accepts every level and flushes automatically; its name must match the
      // category the handlers log under.
      loggingConfig.AddLogSource("General", SourceLevels.All, true).AddTraceListener(eventLogTraceListener);
      loggingConfig.LogSources["General"].AddTraceListener(flatFileTraceListener);

      // Errors raised by the logging block itself go only to the event log.
      loggingConfig.SpecialSources.LoggingErrorsAndWarnings.AddTraceListener(eventLogTraceListener);
      return loggingConfig;
    }
  }
}
