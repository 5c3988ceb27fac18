/*
 * Asks the ODF hub to create competition messages for the competition last selected in the tree,
 * and refreshes the message list after each success. Tree selection arrives through
 * TreeViewSelectionChangedEvent and is kept in one field that the can-execute check of each
 * command requires. Participant messages add a second step: after a successful create the user is
 * asked whether to reset modification indicators, and on confirmation the matching people or team
 * hubs are called. Hubs, aggregator and commands are set only by the two-argument constructor.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Odf.Properties;
using Prism.Commands;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfUpdateMessageViewModel
    {
        #region Private Fields

        private readonly IHubProxy _coupleHub;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _odfHub;
        private readonly IHubProxy _peopleHub;
        private readonly IHubProxy _synchronizedTeamHub;
        private readonly IHubProxy _teamHub;
        /// <summary>
        /// Last competition chosen in the tree; null until the first selection event, which keeps
        /// all four commands disabled.
        /// </summary>
        private CompetitionDto _selectedCompetitionDto;

        #endregion

        #region Commands

        public DelegateCommand<OdfModificationIndicatorTypeDto?> CommandGenerateParticTeamUpdate { get; set; }
        public DelegateCommand<OdfModificationIndicatorTypeDto?> CommandGenerateParticUpdate { get; set; }
        public DelegateCommand<OdfModificationIndicatorTypeDto?> CommandGenerateScheduleUpdate { get; set; }
        public DelegateCommand<OdfModificationIndicatorTypeDto?> CommandGenerateScheduleUpdateWithSession { get; set; }

        #endregion

        #region PrismMessageBox

        public IPrismMessageBox PrismMessageBox { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every hub, the aggregator and all commands null; only the other constructor makes
        /// the view model usable.
        /// </summary>
        public OdfUpdateMessageViewModel()
        {
        }

        public OdfUpdateMessageViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);

            // hubs
            _odfHub = factory.GetOdfHub();
            _peopleHub = factory.GetPeopleHub();
            _coupleHub = factory.GetCoupleHub();
            _teamHub = factory.GetTeamHub();
            _synchronizedTeamHub = factory.GetSynchronizedTeamHub();

            CreateCommands();
        }

        #endregion

        #region Private Methods

        private void CreateCommands()
        {
            // Each command takes the modification indicator as its parameter; a null parameter is
            // ignored inside the send methods.
            CommandGenerateParticUpdate = new AutoCanExecuteCommand<OdfModificationIndicatorTypeDto?>(x =>
                SendCompetitionParticMessage(OdfTableCompetition.Partic, x),
                x => _selectedCompetitionDto != null);

            CommandGenerateParticTeamUpdate = new AutoCanExecuteCommand<OdfModificationIndicatorTypeDto?>(x =>
                SendCompetitionParticMessage(OdfTableCompetition.ParticTeam, x),
                x => _selectedCompetitionDto != null);

            CommandGenerateScheduleUpdate = new AutoCanExecuteCommand<OdfModificationIndicatorTypeDto?>(x =>
                    SendCompetitionMessage(OdfTableCompetition.ScheduleUpdate, x),
                x => _selectedCompetitionDto != null);

            // Same table as the plain schedule update, but with WithSessions set to true.
            CommandGenerateScheduleUpdateWithSession = new AutoCanExecuteCommand<OdfModificationIndicatorTypeDto?>(x =>
                    SendCompetitionMessage(OdfTableCompetition.ScheduleUpdate, x, true),
                x => _selectedCompetitionDto != null);
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Stored as is, including null, which disables the commands again.
            _selectedCompetitionDto = args.SelectedCompetition;
        }

        private async void SendCompetitionMessage(OdfTableCompetition odfTable,
            OdfModificationIndicatorTypeDto? type, bool withSessions = false)
        {
            // A missing indicator means no message is requested.
            if (!type.HasValue)
            {
                return;
            }

            var request = new CreateCompetitionOdfRequest
            {
                CompetitionIdentifier = new Identifier { Id = _selectedCompetitionDto.Id },
                MessageType = odfTable,
                OdfModificationIndicator = type.Value,
                WithSessions = withSessions
            };

            var competitionResponse = await _odfHub.Invoke<CreateCompetitionOdfResponse>("CreateCompetitionOdf", request);
            // On failure nothing is published, so the message list is not reloaded.
            if (!competitionResponse.ResultOdfCompetitionMessage.Successful)
            {
                return;
            }

            // OdfMessagesViewModel subscribes to this event and reloads its current page.
            _eventAggregator.GetEvent<RefreshOdfMessageListEvent>().Publish(true);
        }

        /// <summary>
        /// Also sets IsParticAll: Partic or ParticTeam with any indicator other than Reset gives
        /// true, while Reset gives false.
        /// </summary>
        private async void SendCompetitionParticMessage(OdfTableCompetition odfTable,
            OdfModificationIndicatorTypeDto? type)
        {
            if (!type.HasValue)
            {
                return;
            }

            var request = new CreateCompetitionOdfRequest
            {
                CompetitionIdentifier = new Identifier { Id = _selectedCompetitionDto.Id },
                MessageType = odfTable,
                OdfModificationIndicator = type.Value,
                IsParticAll = type != OdfModificationIndicatorTypeDto.Reset &&
                              (odfTable == OdfTableCompetition.Partic || odfTable == OdfTableCompetition.ParticTeam)
            };

            var competitionResponse = await _odfHub.Invoke<CreateCompetitionOdfResponse>("CreateCompetitionOdf", request);
            if (!competitionResponse.ResultOdfCompetitionMessage.Successful)
            {
                return;
            }

            _eventAggregator.GetEvent<RefreshOdfMessageListEvent>().Publish(true);

            // Asked after every successful create, including for Reset; the callback reads
            // _selectedCompetitionDto when the user confirms, so it uses the competition selected
            // at that moment.
            PrismMessageBox.AskUserConfirmation(Resources.TitleResetAllModificationIndicator,
                Resources.QuestionResetAllModificationIndicator, async () =>
                {
                    var removeModificationIndicatorRequest = new RemoveModificationIndicatorRequest
                    {
                        CompetitionIdentifier = new Identifier { Id = _selectedCompetitionDto.Id }
                    };

                    // Partic resets indicators through the people hub and publishes
                    // ResetModificationIndicatorEvent; ParticTeam resets them on the couple, team
                    // and synchronized team hubs in that order, each awaited before the next, and
                    // publishes no event. Any other table does nothing here.
                    switch (odfTable)
                    {
                        case OdfTableCompetition.Partic:
                            await _peopleHub.Invoke("RemoveModificationIndicator", removeModificationIndicatorRequest);
                            _eventAggregator.GetEvent<ResetModificationIndicatorEvent>().Publish(true);
                            break;

                        case OdfTableCompetition.ParticTeam:
                            await _coupleHub.Invoke("RemoveModificationIndicator", removeModificationIndicatorRequest);
                            await _teamHub.Invoke("RemoveModificationIndicator", removeModificationIndicatorRequest);
                            await _synchronizedTeamHub.Invoke("RemoveModificationIndicator", removeModificationIndicatorRequest);
                            break;
                    }
                });
        }

        #endregion
    }
}
