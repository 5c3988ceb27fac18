/*
 * Adapts NHibernate's logging interface to the application's logging wrapper, filtering by a
 * minimum level fixed at construction. Log first checks IsEnabled, then prefixes the message with
 * the category and routes it to a wrapper method by severity.
 */
using System;
using MelbeVex.Infrastructure.Common;
using Microsoft.Extensions.Logging;
using NHibernate;

namespace MelbeVex.Database.Helper;

public class NLogLogger : INHibernateLogger
{
    private ILoggingWrapper _logger;
    private string _category;
    private LogLevel _minLevel;

    public NLogLogger(ILoggingWrapper logger, string category, LogLevel minLevel)
    {
        _logger = logger;
        _category = category;
        _minLevel = minLevel;
    }

    /// <summary>
    /// Maps each NHibernate level to its Microsoft.Extensions.Logging counterpart and compares it
    /// with the minimum, so a minimum of Warning passes Warn, Error and Fatal but not Info; any
    /// unlisted level counts as disabled.
    /// </summary>
    public bool IsEnabled(NHibernateLogLevel logLevel)
    {
        return logLevel switch
        {
            NHibernateLogLevel.Error => _minLevel <= LogLevel.Error,
            NHibernateLogLevel.Warn => _minLevel <= LogLevel.Warning,
            NHibernateLogLevel.Info => _minLevel <= LogLevel.Information,
            NHibernateLogLevel.Debug => _minLevel <= LogLevel.Debug,
            NHibernateLogLevel.Trace => _minLevel <= LogLevel.Trace,
            NHibernateLogLevel.Fatal => _minLevel <= LogLevel.Critical,
            _ => false
        };
    }

    public void Log(NHibernateLogLevel logLevel, NHibernateLogValues state, Exception? exception)
    {
        if (!IsEnabled(logLevel))
            return;

        var message = $"NHibernate-{_category}: {state}";

        switch (logLevel)
        {
            // Trace and Debug share the trace channel, which gets only the exception's message
            // appended to the text, not the exception object.
            case NHibernateLogLevel.Trace:
            case NHibernateLogLevel.Debug:
                if (exception != null)
                    message += ": " + exception.Message;
                _logger.TraceMessage(message);
                break;
            case NHibernateLogLevel.Warn:
                _logger.Warn(exception, message);
                break;
            case NHibernateLogLevel.Error:
            case NHibernateLogLevel.Fatal:
                _logger.Error(exception, message);
                break;
            default:
                if (exception != null)
                    message += ": " + exception.Message;
                _logger.Info(message);
                break;
        }
    }
}
