/*
 * Contract that hands out an NHibernate ISession for callers' data access.
 */
using NHibernate;

namespace MelbeVex.Infrastructure.Common.Connections;

public interface ISessionManager
{
    ISession GetSession();
}
