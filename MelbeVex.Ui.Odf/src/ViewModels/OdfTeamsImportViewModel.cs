/*
 * Lets the user pick a file and sends its raw text to the ODF import hub's ImportDtParticTeams
 * method. After a successful call it reloads nations through NationProvider and publishes
 * TeamListNeedsUpdateEvent so team lists refresh. StatusBarHelper, NationProvider and
 * EventAggregator are assigned from outside and must be set before the command runs.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.SignalR;
using System;
using System.IO;
using System.Windows.Forms;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfTeamsImportViewModel
    {
        private readonly IHubProxy _hub;

        public IEventAggregator EventAggregator { get; set; }

        public System.Windows.Input.ICommand ImportDtParticTeams { get; }

        public IStatusBarHelper StatusBarHelper { get; set; }
        public INationProvider NationProvider { get; set; }

        public OdfTeamsImportViewModel(IServiceFactory factory)
        {
            _hub = factory.GetOdfImportHub();

            ImportDtParticTeams = new AutoCanExecuteCommand(HandleImportDtParticTeams);
        }

        private async void HandleImportDtParticTeams()
        {
            // No Filter is set, so any file can be chosen. DefaultExt only adds ".xml" to a typed
            // name that has no extension.
            var openFileDialog = new OpenFileDialog { DefaultExt = ".xml", ShowReadOnly = true };

            var result = openFileDialog.ShowDialog();

            // Only OK or Yes proceed. Any other dialog result does nothing.
            switch (result)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    StatusBarHelper.ShowStatus("Importing Teams...", appearance: ProgressBarAppearance.Indeterminate);
                    // Any exception from reading the file or calling the hub shows the failure
                    // text and returns, skipping the nation reload and the team-list event.
                    try
                    {
                        var xmlToImport = File.ReadAllText(openFileDialog.FileName);

                        await _hub.Invoke<Response>("ImportDtParticTeams", xmlToImport);
                    }
                    catch (Exception)
                    {
                        StatusBarHelper.ShowStatus("Import failed.");
                        return;
                    }
                    NationProvider.LoadNations();
                    StatusBarHelper.ShowStatus("Import done.", duration: StatusBarDuration.Deferred);
                    // The event carries a null payload and only signals that the team list should
                    // reload.
                    EventAggregator.GetEvent<TeamListNeedsUpdateEvent>().Publish(null);
                    break;

                default:
                    break;
            }
        }
    }
}
