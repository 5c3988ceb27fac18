/*
 * Registers the database components with Windsor and builds the NHibernate session factory while
 * installing. IConfigurationHelper must already be registered, because DbName is read from it to
 * build the configuration.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Database.Helper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using NHibernate;

namespace MelbeVex.Database.WindsorInstaller;

public class NHibernateInstaller : IWindsorInstaller
{
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        container.Register(Component.For<DatabaseHub>().ImplementedBy<DatabaseHub>().LifestyleTransient());
        // Transient means each resolve gets a new helper with an empty cache.
        container.Register(Component.For<IDatabaseConfigurationHelper, DatabaseConfigurationHelper>().LifestyleTransient());
        // A single SessionManager is created here and holds the container itself.
        container.Register(Component.For<ISessionManager>().Instance(new SessionManager(container)));

        var dbConfigurationHelper = container.Resolve<IDatabaseConfigurationHelper>();

        var configurationHelper = container.Resolve<IConfigurationHelper>();
        var dbName = configurationHelper.GetAppSettings("DbName");
        var config = dbConfigurationHelper.Build(dbName);
        // Mapping or configuration errors therefore surface while the container is being
        // installed.
        var sessionFactory = config.BuildSessionFactory();

        // IsDefault makes this instance win if other ISessionFactory registrations exist.
        container.Register(Component.For<ISessionFactory>().Instance(sessionFactory).IsDefault());
    }
}
