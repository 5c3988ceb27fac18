/*
 * Manages the list of officials assigned to one competition. When navigated to with a selected
 * competition, it loads that competition's officials through the competition hub, wraps each DTO
 * in a CompetitionOfficialWrapper and registers the wrapper's commands. It saves the edited list
 * back when asked. The base class drives the shared flow: navigation subscriptions, dirty
 * tracking, the people pick list and the global Save and Cancel commands. This class supplies the
 * competition-specific load, save, assign and selected-official steps. _selectedCompetition is the
 * shared state: it is set on navigation and cleared when a category is picked in the tree, and
 * while it is null, saving does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AutoMapper;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Officials;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    public class CompetitionOfficialViewModel : OfficialsViewModelBase<CompetitionOfficialWrapper>
    {
        private readonly IHubProxy _competitionHub;
        private AdditionalLanguage _additionalLanguage;
        private CompetitionDto _selectedCompetition;

        public ICompetitionOfficialWrapperFactory CompetitionOfficialWrapperFactory { get; set; }

        public bool IsLanrotroFeature { get; set; }

        public IPermissionProvider PermissionProvider { get; set; }

        public IPrismMessageBox PrismMessageBox { get; set; }

        public CompetitionOfficialViewModel(IServiceFactory factory, IOfficialGlobalActionsViewModel globalActions,
            IEventAggregator eventAggregator, IPermissionProvider permissionProvider) : base(factory, globalActions,
            eventAggregator)
        {
            // IsLanrotroFeature is read once from the UsFederation feature permission and is not
            // refreshed later.
            IsLanrotroFeature = permissionProvider.Permissions[PermissionForFeatureDto.UsFederation];
            _competitionHub = factory.GetCompetitionHub();
            // English is the fallback language until a competition is selected; OnNavigatedTo
            // replaces it with that competition's AdditionalLanguage.
            _additionalLanguage = AdditionalLanguage.English;
            // Any publisher of ForceOfficialListSaveEvent triggers a save, and the returned task
            // is not awaited. SaveOfficials returns at once when no competition is selected.
            eventAggregator.GetEvent<ForceOfficialListSaveEvent>().Subscribe(_ => SaveOfficials());
        }

        /// <summary>
        /// Unregisters commands on the wrappers about to be replaced, fetches the officials of
        /// _selectedCompetition, then wraps each one and registers commands on the new wrappers, so
        /// only the current list reacts to commands. Requires _selectedCompetition to be set. The
        /// base LoadOfficials swaps the returned list into Officials.
        /// </summary>
        public override async Task<IList<CompetitionOfficialWrapper>> LoadOfficialsFromDataBase()
        {
            foreach (var official in Officials)
            {
                official.UnregisterCommands();
            }

            var request = new GetOfficialsForCompetitionRequest { CompetitionId = _selectedCompetition.Id };
            var officials = (await _competitionHub.Invoke<GetOfficialsForCompetitionResponse>("GetOfficialsForCompetition", request))
                .Officials.Select(o => CompetitionOfficialWrapperFactory.Create(o)).ToList();
            foreach (var official in officials)
            {
                official.RegisterCommands();
            }

            return officials;
        }

        /// <summary>
        /// Builds a wrapper from the person picked in the people list, starting with no function.
        /// Adding it to Officials also marks the list dirty through the base collection handler.
        /// </summary>
        public override void OnAssign()
        {
            var dto = Mapper.Map<CompetitionOfficialDto>(SelectedPerson);
            var official = CompetitionOfficialWrapperFactory.Create(dto);
            official.Function = OfficialFunctionDto.Unassigned;
            official.RegisterCommands();
            Officials.Add(official);
            SetDirty(true);
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Unsubscribe(OnTreeViewSelectionChanged);
            EventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The parameter name matches the one OfficialMainViewModel passes when a competition
            // is picked in the tree.
            var args = navigationContext.Parameters["SelectedCompetitionTreeItemChangedArgs"]
                as SelectedCompetitionTreeItemChangedArgs;
            // _selectedCompetition must be set before base.OnNavigatedTo runs, because the base
            // starts LoadOfficials, which reads its Id.
            _selectedCompetition = args?.SelectedCompetition;
            _additionalLanguage = _selectedCompetition?.AdditionalLanguage ?? AdditionalLanguage.English;
            EventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
            base.OnNavigatedTo(navigationContext);
        }

        public override void OnUnassign()
        {
            SelectedOfficial?.UnregisterCommands();
            base.OnUnassign();
        }

        public override async Task SaveOfficials()
        {
            if (_selectedCompetition == null) return;
            // The dirty flag is cleared before the hub call and set back only if the response has
            // errors. As a result, Save and Cancel stay disabled during the call and come back
            // only when the save failed.
            var request = new SaveOfficialForCompetitionRequest {
                CompetitionId = _selectedCompetition.Id, Officials = Officials.ToList<SetCompetitionOfficialDto>() };
            SetDirty(false);
            var response = await _competitionHub.Invoke<Response>("SaveOfficialsForCompetition", request);
            if (response.HasErrors)
            {
                SetDirty(true);
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Warning, response.ErrorMessage);
            }
        }

        /// <summary>
        /// Copying judges and setting nations do not apply at competition level, so these handlers
        /// finish at once. For SetNationToIsu, the base still reloads the officials afterwards.
        /// </summary>
        protected override Task CopyJudgesToCategory()
        {
            return Task.CompletedTask;
        }

        protected override Task CopyJudgesToSegmentsWithSameType()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs from the SelectedOfficial setter as async void, so the setter returns before the
        /// person is fetched. The outgoing wrapper gets GlobalRegister(true). The new wrapper is
        /// built from the full person record in the current additional language, gets
        /// GlobalRegister(false) and is published through CompetitorSetEvent. With no selection,
        /// nothing is published.
        /// </summary>
        protected override async void CreateOfficialWrapper()
        {
            SelectedOfficialWrapper?.GlobalRegister(true);
            if (SelectedOfficial != null)
            {
                var request = new ServiceContracts.Athletes.GetPersonRequest { PersonId = new Identifier { Id = SelectedOfficial.Id } };
                var response = await PersonService.Invoke<ServiceContracts.Athletes.GetPersonResponse>("GetPerson", request);
                SelectedOfficialWrapper = OfficialWrapperFactory.Create(response.Person, _additionalLanguage);
            }
            else
            {
                SelectedOfficialWrapper = null;
            }

            if (SelectedOfficialWrapper == null) return;
            SelectedOfficialWrapper?.GlobalRegister(false);
            EventAggregator.GetEvent<CompetitorSetEvent>().Publish(SelectedOfficialWrapper);
        }

        /// <summary>
        /// Reloading replaces every wrapper instance, so the selected official's Id is kept and the
        /// official with the same Id is reselected on the UI thread afterwards. If that Id is no
        /// longer in the list, the selection becomes null.
        /// </summary>
        protected override async Task OnCompetitorSaved(CompetitorSavedEventArgs obj)
        {
            var previousSelectedOfficial = SelectedOfficial.Id;
            await base.OnCompetitorSaved(obj).ContinueWith(t =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    SelectedOfficial =
                        Officials.FirstOrDefault(p => p.Id.Equals(previousSelectedOfficial));
                });
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override Task SetNationToIsu()
        {
            return Task.CompletedTask;
        }

        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs obj)
        {
            // Picking a category leaves the competition: the competition is forgotten so later
            // saves do nothing, the wrappers' commands are released and the list is emptied before
            // people reload. Other selection types are ignored here.
            if (obj.SelectedType == TreeViewSelectionTypes.Category)
            {
                _selectedCompetition = null;
                foreach (var official in Officials)
                {
                    official.UnregisterCommands();
                }

                Officials.Clear();
                LoadPeopleFromDatabase();
            }
        }
    }
}
