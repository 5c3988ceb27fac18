/*
 * Lets NHibernate log through NLog: each request returns a new NLogLogger that wraps the NLog
 * logger named by the type's full name or by the given key.
 */
using System;
using NHibernate;

namespace MelbeVex.Iis
{
    public class NLogFactory : ILoggerFactory
    {
        public IInternalLogger LoggerFor(Type type)
        {
            return new NLogLogger(NLog.LogManager.GetLogger(type.FullName));
        }

        public IInternalLogger LoggerFor(string keyName)
        {
            return new NLogLogger(NLog.LogManager.GetLogger(keyName));
        }
    }
}
