/*
 * Serves the shell assembly's localized strings as static read-only properties, each using its own
 * name as the key into one shared ResourceManager. The manager is created on first use and reused
 * afterwards. Every property asks it again on each read, so no string is cached and a change to
 * Culture applies to the next read. A key that the resources lack makes its property return null
 * rather than throw.
 */
using System.Globalization;
using System.Resources;

namespace MelbeVex.Ui.Shell.Properties
{
    /// <summary>
    /// The shell's texts, read from Resources.resx: the bootstrapper's start log lines and the
    /// connection notices.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until the first property read; from then on ResourceManager keeps returning the
        /// instance stored here.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// The base name must match the embedded resource's full name, namespace included, or
        /// lookups fail at runtime.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceMan ??= new ResourceManager("MelbeVex.Ui.Shell.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Left null, GetString falls back to the calling thread's current UI culture; setting it
        /// pins every property below to one culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// The key string equals the property name, so renaming only the property or only the
        /// resource entry makes the property return null.
        /// </summary>
        internal static string BootstrapperSequenceCompleted => ResourceManager.GetString("BootstrapperSequenceCompleted", Culture);

        internal static string ConfiguringDefaultRegionBehaviors => ResourceManager.GetString("ConfiguringDefaultRegionBehaviors", Culture);

        internal static string ConfiguringModuleCatalog => ResourceManager.GetString("ConfiguringModuleCatalog", Culture);

        internal static string ConfiguringRegionAdapters => ResourceManager.GetString("ConfiguringRegionAdapters", Culture);

        internal static string ConfiguringServiceLocatorSingleton => ResourceManager.GetString("ConfiguringServiceLocatorSingleton", Culture);

        internal static string ConfiguringUnityContainer => ResourceManager.GetString("ConfiguringUnityContainer", Culture);

        internal static string ConnectionErrorMessage => ResourceManager.GetString("ConnectionErrorMessage", Culture);

        internal static string ConnectionErrorTitle => ResourceManager.GetString("ConnectionErrorTitle", Culture);

        internal static string ConnectionReconnectedMessage => ResourceManager.GetString("ConnectionReconnectedMessage", Culture);

        internal static string ConnectionReconnectedTitle => ResourceManager.GetString("ConnectionReconnectedTitle", Culture);

        internal static string CreatingModuleCatalog => ResourceManager.GetString("CreatingModuleCatalog", Culture);

        internal static string CreatingShell => ResourceManager.GetString("CreatingShell", Culture);

        internal static string CreatingWindsorContainer => ResourceManager.GetString("CreatingWindsorContainer", Culture);

        internal static string InitializingModules => ResourceManager.GetString("InitializingModules", Culture);

        internal static string InitializingShell => ResourceManager.GetString("InitializingShell", Culture);

        internal static string LoggerCreatedSuccessfully => ResourceManager.GetString("LoggerCreatedSuccessfully", Culture);

        internal static string NullLoggerFacadeException => ResourceManager.GetString("NullLoggerFacadeException", Culture);

        internal static string NullModuleCatalogException => ResourceManager.GetString("NullModuleCatalogException", Culture);

        internal static string NullUnityContainerException => ResourceManager.GetString("NullUnityContainerException", Culture);

        internal static string RegisteringFrameworkExceptionTypes => ResourceManager.GetString("RegisteringFrameworkExceptionTypes", Culture);

        internal static string SettingTheRegionManager => ResourceManager.GetString("SettingTheRegionManager", Culture);

        internal static string TypeMappingAlreadyRegistered => ResourceManager.GetString("TypeMappingAlreadyRegistered", Culture);

        internal static string UpdatingRegions => ResourceManager.GetString("UpdatingRegions", Culture);
    }
}
