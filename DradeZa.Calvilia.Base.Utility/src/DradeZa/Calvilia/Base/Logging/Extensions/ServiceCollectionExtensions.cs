using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Base.Logging.Model;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZa.Calvilia.Base.Logging.Extensions
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers one <see cref="LoggingManager"/> built from the configuration as the
        /// ILoggingManager singleton, and its default handlers under their interfaces. The
        /// container disposes the manager when it is disposed.
        /// </summary>
        public static IServiceCollection AddStdkLogging(this IServiceCollection services,
            StdkLoggingConfiguration stdkLoggingConfiguration)
        {
            services.AddSingleton<ILoggingManager>(provider => new LoggingManager(stdkLoggingConfiguration));
            services.AddSingleton(provider => provider.GetRequiredService<ILoggingManager>().DefaultLoggingApplicationHandler);
            services.AddSingleton(provider => provider.GetRequiredService<ILoggingManager>().DefaultLoggingTraceHandler);
            services.AddSingleton(provider => provider.GetRequiredService<ILoggingManager>().DefaultLoggingSpyHandler);

            return services;
        }
    }
}
