/*
 * Exposes the base class's export-all routine as a command that is enabled only while a
 * competition is selected.
 */
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfExportMessageAllViewModel : OdfExportMessageViewModelBase
    {
        public ICommand CommandExportAll { get; private set; }

        public OdfExportMessageAllViewModel(IEventAggregator eventAggregator,IServiceFactory factory):base(eventAggregator,factory)
        {
            CreateCommands();
        }

        private void CreateCommands()
        {
            // ObservesProperty re-evaluates CanExecute each time SelectedCompetitionDto raises
            // PropertyChanged, which the base class does on every tree selection event.
            CommandExportAll = new DelegateCommand(SendExportAll, () => SelectedCompetitionDto != null).ObservesProperty(() => SelectedCompetitionDto);
        }
    }
}
