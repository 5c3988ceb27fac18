/*
 * Registers the project's logging setup, then binds the Microsoft ILogger and ILoggerFactory
 * abstractions to the adapters defined alongside it, so code that asks the container for either
 * one is routed to the shared ILoggingManager.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZa.Calvilia.Base.Logging.Extensions;
using DradeZa.Calvilia.Base.Logging.Model;

namespace DradeZa.Calvilia.Base.Logging.MicrosoftLogging.Extensions
{
    public static class ConfigurationExtensions
    {
        public static IServiceCollection AddStdkLoggingWithMicrosoftFacade(this IServiceCollection services,
            StdkLoggingConfiguration stdkLoggingConfiguration)
        {

            services.AddStdkLogging(stdkLoggingConfiguration);

            // Both adapters are built by the container from an ILoggingManager, so one must be
            // resolvable; as singletons, each is created once per container.
            services.AddSingleton<ILogger, StdkLogger>();
            services.AddSingleton<ILoggerFactory, StdkLoggerFactory>();


            return services;
        }
    }
}
