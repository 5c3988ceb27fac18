/*
 * Gives NHibernate its loggers: each LoggerFor call creates a new NLogLogger that shares the
 * injected logging wrapper and minimum level, named after the type's short name or the given key.
 */
using MelbeVex.Infrastructure.Common;
using Microsoft.Extensions.Logging;
using NHibernate;

namespace MelbeVex.Database.Helper;

public class NLogFactory(ILoggingWrapper logger, LogLevel minLevel) : INHibernateLoggerFactory
{
    #region INHibernateLoggerFactory Members

    public INHibernateLogger LoggerFor(System.Type type)
    {
        return new NLogLogger(logger, type.Name, minLevel);
    }

    public INHibernateLogger LoggerFor(string keyName)
    {
        return new NLogLogger(logger, keyName, minLevel);
    }

    #endregion
}
