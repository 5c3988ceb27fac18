/*
 * Edits a person's university fields (name, short name, city, country and NOC code) for the
 * selected competitor, loading them from and saving them to the university-names hub. While the
 * sub-views are active, it listens to competitor selection and save events. On each selection it
 * moves its save and cancel commands to the newly selected competitor. A PropertyChanged handler
 * marks the view dirty on every property change except IsDirty, so loads, clears and reverts reset
 * the flag as their last step. The last loaded or saved response is kept as the baseline that
 * Cancel restores.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Athletes.UniversityFields;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels
{
    public class UniversityFieldsViewModel : ViewModelBase, ICompetitorViewModel
    {
        public UniversityFieldsViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _hub = factory.GetUniversityNamesHub();
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Subscribe(OnActivation);

            _save = new AsyncCommand(SaveUniversityFields, () => IsDirty);
            _cancel = new DelegateCommand(Cancel, () => IsDirty);

            // Every property change other than IsDirty sets the flag, including changes raised
            // while loading, mapping or refreshing, which is why each of those paths ends with
            // SetDirty(false). Excluding IsDirty keeps SetDirty from triggering itself again.
            PropertyChanged += (sender, args) =>
            {
                if (!args.PropertyName.Equals("IsDirty"))
                {
                    SetDirty();
                }
            };
        }

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                RaisePropertyChanged(nameof(City));
            }
        }

        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                RaisePropertyChanged(nameof(Country));
            }
        }

        public int Identifier
        {
            get { return _identifier; }
            set
            {
                _identifier = value;
                RaisePropertyChanged();
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                RaisePropertyChanged(nameof(IsDirty));
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public string NocCode
        {
            get { return _nocCode; }
            set
            {
                _nocCode = value;
                RaisePropertyChanged(nameof(NocCode));
            }
        }

        public string ShortName
        {
            get { return _shortName; }
            set
            {
                _shortName = value;
                RaisePropertyChanged(nameof(ShortName));
            }
        }

        /// <summary>
        /// Each setter marks the view dirty through the PropertyChanged handler, so the flag is
        /// reset at the end.
        /// </summary>
        public void Clear()
        {
            Identifier = 0;
            Name = string.Empty;
            City = string.Empty;
            ShortName = string.Empty;
            Country = string.Empty;
            NocCode = string.Empty;
            SetDirty(false);
        }

        /// <summary>
        /// Commands move from the old competitor to the new one. A null competitor or an Id of 0
        /// drops the stored baseline and clears the fields, so a later Cancel clears again instead
        /// of restoring another person's values. Otherwise the fields are fetched.
        /// </summary>
        public async void SetCompetitor(ICompetitor competitor)
        {
            _competitor?.UnregisterCommands(_save, _cancel);

            _competitor = competitor;

            _competitor?.RegisterCommands(_save, _cancel);

            if (competitor == null || competitor.CompetitorIdentifier.Id == 0)
            {
                _initialUniversityFields = null;
                Clear();
            }
            else
            {
                await LoadUniversityFields();
            }
        }

        /// <summary>
        /// Restores the baseline by mapping the stored response back onto this object. Refresh then
        /// re-raises notifications for the five text fields, which marks the view dirty again
        /// before the final reset. With no baseline the fields are simply cleared.
        /// </summary>
        private void Cancel()
        {
            if (_initialUniversityFields == null)
            {
                Clear();
                return;
            }

            Mapper.Map(_initialUniversityFields, this);
            Refresh();
            SetDirty(false);
        }

        private async Task LoadUniversityFields()
        {
            if (_competitor == null || _competitor.CompetitorIdentifier.Id == 0)
            {
                return;
            }

            var request = new GetUniversityNamesRequest();

            if (_competitor != null)
            {
                request.PersonId = _competitor.CompetitorIdentifier.Id;
            }

            var response = await _hub.Invoke<GetUniversityNamesResponse>("GetUniversityNames", request);

            // The response is stored as the Cancel baseline before being mapped onto this object's
            // properties.
            _initialUniversityFields = response;
            Mapper.Map(response, this);

            SetDirty(false);
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher and clears the fields on both activation
        /// and deactivation. Deactivation also unhooks the competitor events and calls
        /// SetCompetitor(null), which unregisters the commands.
        /// </summary>
        private void OnActivation(bool isActive)
        {
            Application.Current.Dispatcher.Invoke(() =>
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
                    SetCompetitor(null);
                }
            });
        }

        private void Refresh()
        {
            RaisePropertyChanged(nameof(Name));
            RaisePropertyChanged(nameof(ShortName));
            RaisePropertyChanged(nameof(City));
            RaisePropertyChanged(nameof(Country));
            RaisePropertyChanged(nameof(NocCode));
        }

        /// <summary>
        /// Sends the five edited fields keyed by the competitor's Id. The hub's response becomes
        /// both the new baseline and the displayed values.
        /// </summary>
        private async Task SaveUniversityFields()
        {
            if (_competitor == null)
            {
                return;
            }

            var request = new SaveUniversityNamesRequest
            {
                PersonId = _competitor.CompetitorIdentifier.Id,
                Name = Name,
                ShortName = ShortName,
                City = City,
                Country = Country,
                NocCode = NocCode
            };

            var response = await _hub.Invoke<GetUniversityNamesResponse>("SaveUniversityNames", request);

            _initialUniversityFields = response;
            Mapper.Map(response, this);

            SetDirty(false);
        }

        /// <summary>
        /// Once the competitor record has been saved, its new Id is copied into the shared
        /// identifier and pending university edits are saved with that Id. Save can execute only
        /// while dirty.
        /// </summary>
        private void SetCompetitorId(CompetitorSavedEventArgs args)
        {
            _competitor.CompetitorIdentifier.Id = args.CompetitorId;
            
            if (_save.CanExecute(null))
            {
                _save.Execute(null);
            }
        }

        private void SetDirty(bool value = true)
        {
            IsDirty = value;
        }

        private readonly ICommand _cancel;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _hub;
        private readonly IAsyncCommand _save;
        private string _city;
        private ICompetitor _competitor;
        private string _country;
        private int _identifier;
        /// <summary>
        /// Holds the last response loaded or saved; it is null after a null or Id-0 competitor is
        /// set.
        /// </summary>
        private GetUniversityNamesResponse _initialUniversityFields;
        private bool _isDirty;
        private string _name;
        private string _nocCode;
        private string _shortName;
    }
}
