/*
 * Edits which people and couples belong to a team, one slot list per category. TeamMember holds
 * the wrappers, and four ListCollectionViews filter it by category. Competitors lists the cached
 * people and couples not yet placed. SetCompetitor fills the caches, loads the team's details and
 * then keeps _teamDetails.Members in step with TeamMember through a CollectionChanged handler;
 * SaveTeamMembers sends that list. TeamMember's dirty flag is copied into IsDirty, which gates the
 * save and cancel commands registered on the current competitor.
 */
namespace MelbeVex.Ui.People.ViewModels.Teams
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Data;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using MelbeVex.Ui.Infrastructure;
    using MelbeVex.Ui.Infrastructure.Events;
    using MelbeVex.Ui.Infrastructure.ViewModels;
    using MelbeVex.Ui.People.ViewModels.Couples;
    using MelbeVex.Ui.People.ViewModels.People;
    using Prism.Events;
    using ServiceContracts.Athletes;
    using ServiceContracts.Athletes.Teams;
    using ServiceContracts.Events.Categories;
    using ServiceContracts.Settings;
    using ServiceContracts.SignalR;

    #endregion

    public class TeamMemberViewModel : BindableBase, ICompetitorViewModel
    {
        #region Constructors and Destructors

        public TeamMemberViewModel(IServiceFactory factory, IPeopleCache peopleCache, ICoupleCache coupleCache, IEventAggregator eventAggregator)
        {
            // Save and cancel are enabled only while IsDirty, which SubCollectionOnDirtyChanged
            // keeps equal to TeamMember's dirty state.
            _save = new AsyncCommand(SaveTeamMembers, () => IsDirty);
            _cancel = new AsyncCommand(RestoreTeamMembers, () => IsDirty);

            _peopleCache = peopleCache;
            _coupleCache = coupleCache;
            _teamHub = factory.GetTeamHub();

            // These subscriptions are made once and last for the lifetime of the instance.
            eventAggregator.GetEvent<CompetitorSetEvent>().Subscribe(SetCompetitor);
            eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(SetCompetitorId);

            SelectedCompetitors = new ObservableCollection<ICompetitor>();
            Competitors = new ObservableCollection<ICompetitor>();
           
            TeamMember = new DirtyObservableCollection<TeamMemberWrapper>();

            // The four views share TeamMember and each keeps one category, so a wrapper added to
            // TeamMember shows up in the matching slot view.
            ViewMemberMen = new ListCollectionView(TeamMember) {Filter = o => o is TeamMemberWrapper member && member.Type == CategoryTypeDto.Men};
            ViewMemberLadies = new ListCollectionView(TeamMember) {Filter = o => o is TeamMemberWrapper member && member.Type == CategoryTypeDto.Ladies};
            ViewMemberPairs = new ListCollectionView(TeamMember) {Filter = o => o is TeamMemberWrapper member && member.Type == CategoryTypeDto.Pairs};
            ViewMemberIceDance = new ListCollectionView(TeamMember) {Filter = o => o is TeamMemberWrapper member && member.Type == CategoryTypeDto.IceDance};

            TeamMember.DirtyChanged += SubCollectionOnDirtyChanged;
        }

        #endregion

        #region Fields

        private readonly IAsyncCommand _cancel;
        private readonly ICoupleCache _coupleCache;
        private readonly IPeopleCache _peopleCache;
        private readonly IAsyncCommand _save;
        private readonly IHubProxy _teamHub;
        private ICompetitor _competitor;
        private bool _isDirty;
        /// <summary>
        /// Team being edited. Its Members list is kept in step with TeamMember by
        /// TeamMemberOnCollectionChanged, and it is what SaveTeamMembers sends.
        /// </summary>
        private TeamDetailsDto _teamDetails;

        #endregion

        #region Public Properties

        public ObservableCollection<ICompetitor> Competitors { get; }

        public ObservableCollection<CoupleWrapper> Couples => _coupleCache.Couples;
        public IEventAggregator EventAggregator { get; set; }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<PersonWrapper> People => _peopleCache.People;

        public ICompetitor SelectedCompetitor { get; set; }

        public ObservableCollection<ICompetitor> SelectedCompetitors { get; set; }

        public DirtyObservableCollection<TeamMemberWrapper> TeamMember { get; }

        /// <summary>
        /// Must be set before members are loaded or cleared, since ClearTeamMembers and LoadDetails
        /// call it.
        /// </summary>
        public ITeamMemberWrapperFactory TeamMemberFactory { get; set; }

        public ListCollectionView ViewMemberIceDance { get; }

        public ListCollectionView ViewMemberLadies { get; }

        public ListCollectionView ViewMemberMen { get; }

        public ListCollectionView ViewMemberPairs { get; }
        #endregion

        #region Public Methods and Operators

        public void Clear()
        {
            TeamMember.Clear();
        }

        /// <summary>
        /// Moves the commands to the new competitor and drops the old members. Only teams go
        /// further: the people and couple caches are filled if empty, and an existing team is
        /// loaded. A new team with Id 0, or a team the server returns no record for, starts with an
        /// empty member list.
        /// </summary>
        public async void SetCompetitor(ICompetitor competitor)
        {
            _competitor?.UnregisterCommands(_save, _cancel);
            _competitor = competitor;
            _competitor?.RegisterCommands(_save, _cancel);

            ClearTeamMembers();
            if (competitor == null || competitor.Type != CompetitorType.Team)
                return;

            if (_peopleCache.People.Count == 0)
                await _peopleCache.GetAllItems();
            if (_coupleCache.Couples.Count == 0)
                await _coupleCache.GetAllItems();

            if (competitor.CompetitorIdentifier.Id != 0)
                _teamDetails = await LoadDetails();
            else
            {
                ClearTeamMembers();
                _teamDetails = null;
            }

            // An empty Members list is needed because the collection handler adds into it.
            if (_teamDetails == null)
                _teamDetails = new TeamDetailsDto
                {
                    Members = new List<TeamMemberDto>()
                };

            // Removing the handler before adding it guarantees exactly one subscription, however
            // often SetCompetitor runs.
            TeamMember.CollectionChanged -= TeamMemberOnCollectionChanged;
            TeamMember.CollectionChanged += TeamMemberOnCollectionChanged;

            RefreshCompetitorList();

            RaisePropertiesChanged();
            // Dirty state is reset last, so loading does not count as an edit.
            TeamMember.ResetDirty();
        }

        public void RefreshCompetitorList()
        {
            // The list is rebuilt from scratch on each call; with no competitor it stays empty.
            Competitors.Clear();
            if (_competitor == null)
                return;

            // Anyone already in a slot is left out of the draggable list. Ids of people and
            // couples are kept in separate sets, since a person and a couple may share an Id.
            var personIds = TeamMember.Where(m => m.Type == CategoryTypeDto.Men || m.Type == CategoryTypeDto.Ladies).Select(m => m.Id).ToList();
            var coupleIds = TeamMember.Where(m => m.Type == CategoryTypeDto.Pairs || m.Type == CategoryTypeDto.IceDance).Select(m => m.Id).ToList();

            LoadUnassignedPeople(personIds);
            LoadUnassignedCouples(coupleIds);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each wrapper is handed back to the factory before the collection is cleared.
        /// </summary>
        private void ClearTeamMembers()
        {
            foreach (var t in TeamMember)
                TeamMemberFactory.Dispose(t);

            TeamMember.Clear();
        }

        /// <summary>
        /// Detaches the mirroring handler while TeamMember is filled from the server. The returned
        /// Team already holds those members and becomes _teamDetails, so with the handler attached
        /// each member would be added a second time. Returns null for Id 0, before anything is
        /// cleared, or when the response has no Team.
        /// </summary>
        private async Task<TeamDetailsDto> LoadDetails()
        {
            TeamMember.CollectionChanged -= TeamMemberOnCollectionChanged;
            var request = new GetTeamMembersRequest
            {
                Team = new Identifier {Id = _competitor.CompetitorIdentifier.Id}
            };
            if (request.Team.Id == 0)
                return null;

            ClearTeamMembers();
            var response = await _teamHub.Invoke<GetTeamMembersResponse>("GetTeamMembers", request);
            if (response.Team != null)
                foreach (var t in response.Team.Members)
                    TeamMember.Add(TeamMemberFactory.Create(t));
            TeamMember.ResetDirty();
            TeamMember.CollectionChanged += TeamMemberOnCollectionChanged;

            return response.Team;
        }

        /// <summary>
        /// Adds every cached couple whose Id is not among the given member Ids. Example: with
        /// couples 3 and 5 cached and couple 5 in a Pairs slot, only couple 3 is listed.
        /// </summary>
        private void LoadUnassignedCouples(ICollection<int> memberIds)
        {
            foreach (var couple in _coupleCache.Couples)
            {
                if (!memberIds.Contains(couple.Id))
                    Competitors.Add(couple);
            }
        }

        private void LoadUnassignedPeople(ICollection<int> memberIds)
        {
            foreach (var person in _peopleCache.People)
            {
                if (!memberIds.Contains(person.Id))
                    Competitors.Add(person);
            }
        }

        /// <summary>
        /// Reloads the saved team, keeping the current details when the server returns none. It
        /// then binds the handler once, rebuilds the competitor list and clears IsDirty.
        /// </summary>
        private async Task RestoreTeamMembers()
        {
            _teamDetails = await LoadDetails() ?? _teamDetails;
            TeamMember.CollectionChanged -= TeamMemberOnCollectionChanged;
            TeamMember.CollectionChanged += TeamMemberOnCollectionChanged;
            RefreshCompetitorList();
            SetDirty(false);
        }

        /// <summary>
        /// Sends the mirrored Members list. A team still unsaved with Id 0 is skipped and saved
        /// later through SetCompetitorId.
        /// </summary>
        private async Task SaveTeamMembers()
        {
            var request = new SaveTeamMembersRequest
            {
                Members = _teamDetails.Members,
                Team = new Identifier {Id = _competitor.CompetitorIdentifier.Id}
            };
            if (_competitor.CompetitorIdentifier.Id == 0)
                return;
            await _teamHub.Invoke<SaveTeamMembersResponse>("SaveTeamMembers", request);
            TeamMember.ResetDirty();
        }

        /// <summary>
        /// When the competitor is saved and receives its Id, member changes held back under Id 0
        /// are saved if the model is dirty.
        /// </summary>
        private void SetCompetitorId(CompetitorSavedEventArgs args)
        {
            _competitor.CompetitorIdentifier.Id = args.CompetitorId;
            if (_save.CanExecute(null))
                _save.Execute(null);
        }

        private void SetDirty(bool value)
        {
            IsDirty = value;
        }

        private void SubCollectionOnDirtyChanged(object sender, System.EventArgs args)
        {
            SetDirty(TeamMember.IsDirty);
        }

        /// <summary>
        /// Mirrors Add and Remove on TeamMember into _teamDetails.Members. Other actions, including
        /// the Reset raised by Clear, leave Members unchanged.
        /// </summary>
        private void TeamMemberOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems != null)
                foreach (TeamMemberWrapper wrapper in args.NewItems)
                {
                    _teamDetails.Members.Add(wrapper.TeamMember);
                }

            if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
                foreach (TeamMemberWrapper wrapper in args.OldItems)
                {
                    _teamDetails.Members.Remove(wrapper.TeamMember);
                }
        }

        #endregion
    }
}
