using System;
using System.Windows;
using Castle.MicroKernel.Registration;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Settings.Configuration;
using MelbeVex.Ui.Shell.ViewModels;
using MelbeVex.Ui.Shell.Views;

namespace MelbeVex.Ui.Shell
{
    /// <summary>
    /// Starts the client: the container, the backend selection, then the modules and the shell.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            // Closing the selection window must not end the application before the shell opens.
            var app = new App { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var bootstrapper = new PrismBootstrapper();
            bootstrapper.CreateContainer(true);

            // The shell's installer reads the settings folder and the backend address from
            // IConfigurationWrapper before the settings module's installer registers it, so it is
            // registered here first; being first, this one is what every resolve gets.
            bootstrapper.Container.Register(Component.For<IConfigurationWrapper>().ImplementedBy<ConfigurationWrapper>()
                .Named("UiConfigurationWrapper").LifestyleSingleton());

            // The backend is chosen before LoadModules, whose installers connect to its hubs.
            var connectionSetup = new ConnectionSetupViewModel(bootstrapper.Container.Resolve<IConfigurationWrapper>());
            connectionSetup.Initialize();
            var backendSelection = new BackendSelectionWindow { DataContext = connectionSetup };
            if (backendSelection.ShowDialog() != true)
            {
                return;
            }

            // The shell, created in Run, becomes the main window.
            app.MainWindow = null;
            bootstrapper.LoadModules();
            bootstrapper.Run(true);

            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            app.Run();
        }
    }
}
