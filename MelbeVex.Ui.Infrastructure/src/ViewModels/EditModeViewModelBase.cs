/*
 * Base class for view models that have an edit mode. The EnableEditMode command turns IsEditMode
 * on and publishes the new state through the EnableEditMode event. HandleDisableEditMode turns it
 * off, publishes, and re-queries command states on the UI dispatcher. EventAggregator must be
 * assigned before either handler runs.
 */
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using System.Windows;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public abstract class EditModeViewModelBase : ExtendedBaseViewModel
    {
        public DelegateCommand EnableEditMode { get; }
        public bool IsEditMode { get; private set; }

        public IEventAggregator EventAggregator { get; set; }

        protected EditModeViewModelBase()
        {
            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;
            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
            // When Application.Current is null, the re-query is skipped.
            Application.Current?.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        protected virtual void HandleEnableEditMode()
        {
            // Enabling edit mode a second time publishes nothing.
            if (IsEditMode) return;

            IsEditMode = true;
            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }
    }
}
