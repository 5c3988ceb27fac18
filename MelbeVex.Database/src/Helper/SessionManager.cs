/*
 * Hands out NHibernate sessions by resolving the session factory from the Windsor container on
 * each request.
 */
using Castle.Windsor;
using MelbeVex.Infrastructure.Common.Connections;
using NHibernate;

namespace MelbeVex.Database.Helper;

public class SessionManager : ISessionManager
{
    private readonly IWindsorContainer _container;

    public SessionManager(IWindsorContainer container)
    {
        _container = container;
    }

    /// <summary>
    /// Each call opens a fresh session.
    /// </summary>
    public ISession GetSession()
    {
        return _container
            .Resolve<ISessionFactory>()
            .OpenSession();
    }
}
