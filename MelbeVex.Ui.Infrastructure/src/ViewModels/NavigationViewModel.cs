/*
 * Base for navigation entries that form a tree through SubItems and disable themselves while
 * editing is under way. The constructor wires CommandNavigate to the abstract OnNavigate, which
 * each subclass implements. It also subscribes to two edit events through the event aggregator.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Navigation;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public abstract class NavigationViewModel : BindableBase, IDisposable
    {
        protected NavigationViewModel(IEventAggregator eventAggregator)
        {
            CommandNavigate = new DelegateCommand<object>(OnNavigate);
            SubItems = new ObservableCollection<NavigationViewModel>();

            // Both events share one handler: a true payload sets IsEnabled to false and a false
            // payload re-enables the entry, so whichever event arrives last decides.
            eventAggregator.GetEvent<EditStatusChangedEvent>().Subscribe(OnEditChanged);
            eventAggregator.GetEvent<EnableEditMode>().Subscribe(OnEditChanged);
        }

        private void OnEditChanged(bool isEditing)
        {
            IsEnabled = !isEditing;
        }

        protected abstract void OnNavigate(object parameter);


        public TopLevelMenu TopLevel { get; set; }

        public bool IsTopLevel { get; set; }

        public int Order { get; set; }

        public string Name { get; set; }

        public ICommand CommandNavigate { get; }

        public ObservableCollection<NavigationViewModel> SubItems { get; }

        public IRegionManager RegionManager { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            // Raises PropertyChanged on every assignment, even when the value does not change.
            set
            {
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Entries start enabled until an edit event says otherwise.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isSelected;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value; 
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }
    }
}
