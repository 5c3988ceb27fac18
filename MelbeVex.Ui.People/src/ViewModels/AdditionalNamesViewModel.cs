/*
 * Edits the additional output names of the selected competitor. It loads them from a hub as one
 * OutputNameViewModel per output type, tracks edits into IsDirty, and saves them all back,
 * refilling the list from the save reply. It listens for competitor changes only while the
 * sub-views are active: SubViewsActivateEvent subscribes or unsubscribes the competitor events
 * and, on deactivation, drops the competitor. The save and cancel commands are registered on
 * whichever competitor is current, and cancel simply reloads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Prism.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Names;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels
{
    public class AdditionalNamesViewModel : BindableBase, ICompetitorViewModel
    {
        #region Private fields
        private readonly IAsyncCommand _cancel;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _hub;
        private readonly IAsyncCommand _save;
        private ICompetitor _competitor;
        private bool _isDirty;
        #endregion

        #region Public properties
        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each entry's PropertyChanged is hooked in FillAdditionalNames and unhooked in Clear, so
        /// entries should be added and removed only through those methods.
        /// </summary>
        public DirtyObservableCollection<OutputNameViewModel> OutputNames { get; }
        #endregion

        #region Constructor and instance methods
        public AdditionalNamesViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _hub = factory.GetAdditionalNamesHub();
            OutputNames = new DirtyObservableCollection<OutputNameViewModel>();
            _save = new AsyncCommand(SaveAdditionalNames, () => IsDirty);
            _cancel = new AsyncCommand(LoadAdditionalNames, () => IsDirty);

            _eventAggregator = eventAggregator;
            // Only activation is subscribed here; the competitor events are subscribed later, by
            // OnActivation(true).
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Subscribe(OnActivation);
        }

        /// <summary>
        /// Unhooks before clearing so removed entries can no longer set IsDirty; IsDirty itself is
        /// left as it was.
        /// </summary>
        public void Clear()
        {
            OutputNames.ForEach(n => n.PropertyChanged -= OutputNameViewModelOnPropertyChanged);
            OutputNames.Clear();
        }

        public async void SetCompetitor(ICompetitor competitor)
        {
            _competitor?.UnregisterCommands(_save, _cancel);
            _competitor = competitor;
            _competitor?.RegisterCommands(_save, _cancel);

            // An unsaved competitor (id 0) has no names on the server, so the list is just
            // emptied.
            if (competitor != null && competitor.CompetitorIdentifier.Id > 0)
            {
                await LoadAdditionalNames();
            }
            else
            {
                Clear();
            }
        }

        /// <summary>
        /// Sends every output type with all its name wrappers, empty names included, then replaces
        /// the list with the names the server returns.
        /// </summary>
        public async Task SaveAdditionalNames()
        {
            if (_competitor.CompetitorIdentifier.Id == 0) return;

            var request = new SaveAdditionalNamesRequest
            {
                Names = OutputNames.Select(GetOutputNames).ToList(),
                Identifier = _competitor.CompetitorIdentifier.Id
            };

            // Only the four listed competitor types are saved, each copied unchanged; any other
            // type returns before calling the hub and leaves IsDirty unchanged.
            switch (_competitor.Type)
            {
                case ServiceContracts.Athletes.CompetitorType.Judge:
                    request.CompetitorType = ServiceContracts.Athletes.CompetitorType.Judge;
                    break;
                case ServiceContracts.Athletes.CompetitorType.Nsa:
                    request.CompetitorType = ServiceContracts.Athletes.CompetitorType.Nsa;
                    break;
                case ServiceContracts.Athletes.CompetitorType.Person:
                    request.CompetitorType = ServiceContracts.Athletes.CompetitorType.Person;
                    break;
                case ServiceContracts.Athletes.CompetitorType.Team:
                    request.CompetitorType = ServiceContracts.Athletes.CompetitorType.Team;
                    break;
                default:
                    return;
            }

            var response = await _hub.Invoke<GetAdditionalNamesResponse>("SaveNames", request);
            FillAdditionalNames(response.Names);

            SetDirty(false);
        }
        #endregion

        /// <summary>
        /// Builds fresh view models from the entries, so references to earlier entries are stale
        /// afterwards; ResetDirty runs after the adds so the new collection starts clean.
        /// </summary>
        private void FillAdditionalNames(IEnumerable<GetNameEntry> names)
        {
            Clear();
            foreach (var outputNameViewModel in names.Select(getNameEntry => new OutputNameViewModel(getNameEntry)))
            {
                outputNameViewModel.PropertyChanged += OutputNameViewModelOnPropertyChanged;
                OutputNames.Add(outputNameViewModel);
            }

            OutputNames.ResetDirty();
            SetDirty(false);
        }

        #region Helper methods
        private static OutputName GetAdditionalName(AdditionalNameWrapper arg)
        {
            return new OutputName
            {
                Content = arg.Name,
                OutputType = arg.TypeName
            };
        }

        private static SaveNameEntry GetOutputNames(OutputNameViewModel outputNameViewModel)
        {
            return new SaveNameEntry
            {
                OutputTypeName = outputNameViewModel.NameType,
                Names = outputNameViewModel.AdditionalNameWrappers.Select(GetAdditionalName).ToList()
            };
        }

        /// <summary>
        /// Also serves as the cancel command: reloading replaces every entry and clears IsDirty,
        /// discarding unsaved edits.
        /// </summary>
        private async Task LoadAdditionalNames()
        {
            if (_competitor == null || _competitor.CompetitorIdentifier.Id == 0)
            {
                return;
            }

            var request = new GetAdditionalNamesRequest
            {
                Identifier = _competitor.CompetitorIdentifier.Id,
                CompetitorType = _competitor.Type
            };

            var response = await _hub.Invoke<GetAdditionalNamesResponse>("GetNames", request);
            FillAdditionalNames(response.Names);
        }

        /// <summary>
        /// Marshals onto the application's dispatcher, where the bound collections are changed;
        /// when Application.Current is null the whole body is skipped. Every activation change
        /// empties the list first.
        /// </summary>
        private void OnActivation(bool isActive)
        {
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                Clear();
                if (isActive)
                {
                    _eventAggregator.GetEvent<CompetitorSetEvent>().Subscribe(SetCompetitor);
                    _eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(SetCompetitorId);
                }
                else
                {
                    _eventAggregator.GetEvent<CompetitorSetEvent>().Unsubscribe(SetCompetitor);
                    _eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(SetCompetitorId);
                    // Passing null unregisters the commands from the old competitor and clears the
                    // list.
                    SetCompetitor(null);
                }
            });
        }

        /// <summary>
        /// Any property change on any entry marks the names dirty.
        /// </summary>
        private void OutputNameViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetDirty(true);
        }

        /// <summary>
        /// Pending edits are saved and the save is awaited, so the reload that follows runs only
        /// after the save has finished.
        /// </summary>
        private async void SetCompetitorId(CompetitorSavedEventArgs args)
        {
            // The id is written into the competitor's identifier, which SaveAdditionalNames and
            // LoadAdditionalNames both read, so both now act on the saved competitor.
            _competitor.CompetitorIdentifier.Id = args.CompetitorId;
            if (_save.CanExecute(null))
            {
                await SaveAdditionalNames();
            }

            await LoadAdditionalNames();
        }

        private void SetDirty(bool value)
        {
            IsDirty = value;
        }
        #endregion
    }
}
