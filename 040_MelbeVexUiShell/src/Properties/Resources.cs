namespace MelbeVex.Ui.Shell.Properties
{
    /// <summary>
    /// The shell's texts: the bootstrapper's start log lines and the connection notices.
    /// </summary>
    internal static class Resources
    {
        internal static string BootstrapperSequenceCompleted => "Bootstrapper sequence completed.";

        internal static string ConfiguringDefaultRegionBehaviors => "Configuring default region behaviors.";

        internal static string ConfiguringModuleCatalog => "Configuring module catalog.";

        internal static string ConfiguringRegionAdapters => "Configuring region adapters.";

        internal static string ConfiguringServiceLocatorSingleton => "Configuring ServiceLocator singleton.";

        internal static string ConfiguringUnityContainer => "Configuring the Windsor container.";

        internal static string ConnectionErrorMessage => "The connection to the backend was lost. The application tries to reconnect.";

        internal static string ConnectionErrorTitle => "Connection lost";

        internal static string ConnectionReconnectedMessage => "The connection to the backend is restored.";

        internal static string ConnectionReconnectedTitle => "Connection restored";

        internal static string CreatingModuleCatalog => "Creating module catalog.";

        internal static string CreatingShell => "Creating the shell.";

        internal static string CreatingWindsorContainer => "Creating the Windsor container.";

        internal static string InitializingModules => "Initializing modules.";

        internal static string InitializingShell => "Initializing the shell.";

        internal static string LoggerCreatedSuccessfully => "Logger was created successfully.";

        internal static string NullLoggerFacadeException => "The ILoggerFacade is required and cannot be null.";

        internal static string NullModuleCatalogException => "The IModuleCatalog is required and cannot be null in order to initialize the modules.";

        internal static string NullUnityContainerException => "The IWindsorContainer is required and cannot be null.";

        internal static string RegisteringFrameworkExceptionTypes => "Registering framework exception types.";

        internal static string SettingTheRegionManager => "Setting the RegionManager.";

        internal static string TypeMappingAlreadyRegistered => "Type '{0}' was already registered by the application. Skipping...";

        internal static string UpdatingRegions => "Updating regions.";
    }
}
