/*
 * Lets the user generate ODF messages for the competition or segment selected in the tree view. A
 * selection event handler stores the selected competition and segment in two fields. Command
 * predicates read those fields to enable commands, and the send methods read them to build
 * requests for the ODF hub. Each command path ends by publishing the refresh event for the ODF
 * message list.
 */
using System;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfInitialMessageViewModel 
    {
        private readonly IHubProxy _odfHub;
        private readonly RefreshOdfMessageListEvent _refreshOdfMessageListEvent;

        private CompetitionDto _selectedCompetitionDto;
        private SegmentDto _selectedSegmentDto;

        public DelegateCommand CommandGenerateCodes { get; set; }

        public DelegateCommand CommandGenerateConfig { get; set; }

        public DelegateCommand CommandGeneratePartic { get; set; }

        public DelegateCommand CommandGenerateParticTeam { get; set; }

        public DelegateCommand CommandGenerateSchedule { get; set; }

        /// <summary>
        /// Leaves the hub, the refresh event and every command null; only the other constructor
        /// wires them.
        /// </summary>
        public OdfInitialMessageViewModel() { }

        public OdfInitialMessageViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            var treeViewSelectionChangedEvent = eventAggregator.GetEvent<TreeViewSelectionChangedEvent>();

            _refreshOdfMessageListEvent = eventAggregator.GetEvent<RefreshOdfMessageListEvent>();
          
            // subscribe to selection change event
            treeViewSelectionChangedEvent.Subscribe(HandleTreeViewSelectionChangedEvent);

            // initialize hub
            _odfHub = factory.GetOdfHub();

            CreateCommands();
        }

        /// <summary>
        /// Four commands need a selected competition, but the config command needs only a selected
        /// segment, so config can be enabled while no competition is selected.
        /// </summary>
        private void CreateCommands()
        {
            // command for schedule
            CommandGenerateSchedule =
                new AutoCanExecuteCommand(() =>SendCompetitionMessage(OdfTableCompetition.Schedule), () => _selectedCompetitionDto != null);
            // command for partic singles/pairs
            CommandGeneratePartic =
               new AutoCanExecuteCommand(() => SendCompetitionMessage(OdfTableCompetition.Partic), () => _selectedCompetitionDto != null);
            // command for partic team
            CommandGenerateParticTeam =
              new AutoCanExecuteCommand(() => SendCompetitionMessage(OdfTableCompetition.ParticTeam), () => _selectedCompetitionDto != null);
            // command for config
            CommandGenerateConfig =
                new AutoCanExecuteCommand(SendConfigMessage, () => _selectedSegmentDto != null);
            // command for codes message
            CommandGenerateCodes =
                new AutoCanExecuteCommand(SendCodesMessages, () => _selectedCompetitionDto != null);
        }

       

        /// <summary>
        /// Overwrites both fields on every selection change, so a null in the arguments clears the
        /// earlier selection.
        /// </summary>
        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedCompetitionDto = args.SelectedCompetition;
            _selectedSegmentDto = args.SelectedSegment;
        }

        /// <summary>
        /// Sends five Codes requests that differ only in subtype. Each call is async void and
        /// returns at its first await, so the five calls start one after another without waiting
        /// for each other.
        /// </summary>
        private void SendCodesMessages()
        {
            SendCompetitionMessageWithSubType(OdfSubTypeDto.COUNTRY);
            SendCompetitionMessageWithSubType(OdfSubTypeDto.Official);
            SendCompetitionMessageWithSubType(OdfSubTypeDto.Discipline);
            SendCompetitionMessageWithSubType(OdfSubTypeDto.EVENTUNIT);
            SendCompetitionMessageWithSubType(OdfSubTypeDto.EVENT);

            // Published once for the whole batch rather than once per subtype, after all five
            // calls have started.
            _refreshOdfMessageListEvent.Publish(true);
        }

        /// <summary>
        /// IsParticAll is true for Partic and ParticTeam and false for Schedule. For example,
        /// Schedule on competition 7 sends MessageType Schedule with IsParticAll false.
        /// </summary>
        private async void SendCompetitionMessage(OdfTableCompetition odfTable)
        {
            var request = new CreateCompetitionOdfRequest
            {
                CompetitionIdentifier = new Identifier { Id = _selectedCompetitionDto.Id },
                MessageType = odfTable,
                IsParticAll = odfTable == OdfTableCompetition.Partic || odfTable == OdfTableCompetition.ParticTeam
            };

            await _odfHub.Invoke("CreateCompetitionOdf", request);

            // Runs only after the awaited hub call returns, unlike the codes and config paths,
            // which publish without waiting.
            _refreshOdfMessageListEvent.Publish(true);
        }

        private async void SendCompetitionMessageWithSubType(OdfSubTypeDto odfSubType)
        {
            var request = new CreateCompetitionOdfRequest
            {
                CompetitionIdentifier = new Identifier { Id = _selectedCompetitionDto.Id },
                MessageType = OdfTableCompetition.Codes,
                OdfSubType = odfSubType
            };

            await _odfHub.Invoke("CreateCompetitionOdf", request);
        }

        private void SendConfigMessage()
        {
            // send segment messages
            SendSegmentMessage(OdfTableSegment.Config);

            // SendSegmentMessage is async void, so this publish happens once the hub call has
            // started, not after it finishes.
            _refreshOdfMessageListEvent.Publish(true);
        }

        private async void SendSegmentMessage(OdfTableSegment odfTable)
        {
            // IsTeamCompetition falls back to false when no competition is selected. For example,
            // a segment picked with a null competition sends the segment Id with IsTeamCompetition
            // false.
            var request = new CreateSegmentOdfRequest
            {
                SegmentIdentifier = new Identifier { Id = _selectedSegmentDto.Id },
                MessageType = odfTable,
                IsTeamCompetition = _selectedCompetitionDto?.IsTeamCompetition ?? false
            };

            await _odfHub.Invoke("CreateSegmentOdf", request);
        }
    }
}
