/*
 * Lets the user pick an XML file and sends its whole text to the import hub's ImportDtSchedule
 * call, showing progress and the outcome on the status bar. After a successful call it publishes
 * TreeViewNeedsUpdateEvent with empty selection args. StatusBarHelper and EventAggregator are not
 * set by the constructor and must be assigned before the command runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfScheduleImportViewModel
    {

        #region Private Fields

        private readonly IHubProxy _hub;

        #endregion

        #region Public Properties

        public IEventAggregator EventAggregator { get; set; }

        #endregion

        #region Commands

        public ICommand ImportDtSchedule { get; }

        #endregion

        #region Public Constructors

        public OdfScheduleImportViewModel(IServiceFactory factory)
        {
            _hub = factory.GetOdfImportHub();

            ImportDtSchedule = new AutoCanExecuteCommand(HandleImportDtSchedule);
        }

        #endregion

        #region StatusBarHelper

        public IStatusBarHelper StatusBarHelper { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Async void, so an exception from reading the file or from the hub call is caught here
        /// and reported on the status bar.
        /// </summary>
        private async void HandleImportDtSchedule()
        {
            // Create OpenFileDialog
            var dlg = new OpenFileDialog
            {
                DefaultExt = ".xml",
                ShowReadOnly = true
            };

            // Display OpenFileDialog by calling ShowDialog method
            var result = dlg.ShowDialog();

            // Only OK or Yes continue; cancelling the dialog falls through the switch and does
            // nothing.
            switch (result)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    // Keep leaves the indeterminate progress showing until one of the two later
                    // ShowStatus calls replaces it.
                    StatusBarHelper.ShowStatus("Importing...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);
                    try
                    {
                        var xmlContent = File.ReadAllText(dlg.FileName);
                        await _hub.Invoke<Response>("ImportDtSchedule", xmlContent);
                    }
                    catch (Exception)
                    {
                        // Returning here means the tree update event is published only after the
                        // file read and hub call finished without an exception.
                        StatusBarHelper.ShowStatus("Import failed.");
                        return;
                    }

                    StatusBarHelper.ShowStatus("Import done.");

                    EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>()
                        .Publish(new SelectedCompetitionTreeItemChangedArgs());
                    break;
            }
        }

        #endregion
    }
}
