using System;
using System.ComponentModel;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Competition.Events;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events.Officials;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    /// <summary>
    /// Keeps a copy of an official for editing and tracks whether it has changed. Save and cancel
    /// are enabled only while it is dirty.
    /// </summary>
    [POCOViewModel]
    public class CompetitionOfficialWrapper : CompetitionOfficialDto
    {
        private readonly ICommand _cancel;
        private readonly CompetitionOfficialDto _initialOfficial;
        private readonly ICommand _save;

        public IEventAggregator EventAggregator { get; set; }
        public IOfficialGlobalActionsViewModel GlobalActions { get; set; }

        public virtual bool IsDirty { get; set; }

        public CompetitionOfficialWrapper(CompetitionOfficialDto official)
        {
            // The reference passed in is kept as the state that cancel restores, and each save
            // copies the saved values into it; Mapper.Map copies its values onto this wrapper.
            _initialOfficial = official;

            Mapper.Map(official, this);

            _save = new DelegateCommand(SaveItemToDatabase, () => IsDirty);
            _cancel = new DelegateCommand(HandleCancel, () => IsDirty);

            // It's important to do that here. Normally in a ViewModels OnInitializeInDesignMode or
            // OnInitializeInRuntime would be the point of setup. But here in the wrapper we know the needed
            // object directly and save effort of the more complicated setup logic in wrapper chaos.
            if (this is INotifyPropertyChanged observableWrapper)
                observableWrapper.PropertyChanged += DirtyHandlingOnPropertyChanged;
        }

        public void RegisterCommands()
        {
            GlobalActions.RegisterCommands(_save, _cancel);
        }

        /// <summary>
        /// Only requests a save of the whole list from the parent and clears the dirty flag
        /// straight away, without waiting for that save to finish. The saved values become the
        /// state that cancel restores.
        /// </summary>
        public void SaveItemToDatabase()
        {
            // The save in this case is handled by the parent View Model
            EventAggregator.GetEvent<ForceOfficialListSaveEvent>().Publish(true);
            Mapper.Map<CompetitionOfficialWrapper, CompetitionOfficialDto>(this, _initialOfficial);
            SetDirty(false);
        }

        public void UnregisterCommands()
        {
            GlobalActions.UnregisterCommands(_save, _cancel);
        }

        private void DirtyHandlingOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Changes to properties whose name contains "Dirty" are ignored; otherwise setting
            // IsDirty would raise a change that marks the wrapper dirty again.
            if (propertyChangedEventArgs.PropertyName.Contains("Dirty"))
                return;

            SetDirty(true);
        }

        private void HandleCancel()
        {
            // Restoring the values raises property changes that mark the wrapper dirty, so the
            // flag must be cleared after the copy, not before.
            Mapper.Map(_initialOfficial, this);
            SetDirty(false);
        }

        private void SetDirty(bool value)
        {
            IsDirty = value;
            ((DelegateCommand)_save).RaiseCanExecuteChanged();
            ((DelegateCommand)_cancel).RaiseCanExecuteChanged();
        }
    }
}
