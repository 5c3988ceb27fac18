using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace MelbeVex.RazorEngine.Services.Installer;

/// <summary>
/// One template service for the whole program: its engine compiles each template once and keeps
/// it in memory, so the website and scoreboard pages share the cache.
/// </summary>
public class WindsorInstaller : IWindsorInstaller
{
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        container.Register(Component.For<IRazorTemplateService>().ImplementedBy<RazorTemplateService>().LifestyleSingleton());
    }
}
