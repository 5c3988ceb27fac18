/*
 * Exposes one command that passes OdfTableCompetition.ParticTeam to the inherited
 * SendCompetitionParticMessage, so the team participants message is sent for that table.
 */
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Odf.Models;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    /// <summary>
    /// Creates the team participants message for the current competition.
    /// </summary>
    public class OdfExportMessageCoupleViewModel : OdfExportMessageViewModelBase
    {
        public ICommand CommandGenerateParticTeamUpdate { get; private set; }
        public OdfExportMessageCoupleViewModel(IEventAggregator eventAggregator,IServiceFactory factory) : base(eventAggregator,factory)
        {
            CreateCommands();
        }

        private void CreateCommands()
        {
            // No can-execute predicate is given, so the command stays enabled whatever the current
            // selection.
            CommandGenerateParticTeamUpdate = new DelegateCommand(() => 
                SendCompetitionParticMessage(OdfTableCompetition.ParticTeam));
        }
    }
}
