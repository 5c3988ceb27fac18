using System;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    /// <summary>
    /// Prism DelegateCommand whose CanExecuteChanged is routed to CommandManager.RequerySuggested.
    /// WPF then re-queries CanExecute on its own after input and focus changes, so callers never
    /// need RaiseCanExecuteChanged.
    /// </summary>
    public class AutoCanExecuteCommand : Prism.Commands.DelegateCommand
    {
        public AutoCanExecuteCommand(Action executeMethod) : base(executeMethod) { }

        public AutoCanExecuteCommand(Action executeMethod, Func<bool> canExecuteMethod) : base(executeMethod, canExecuteMethod) { }

        /// <summary>
        ///     get/set method for the CanExecuteChanged event handler, overridden to automatically call RequerySuggested for
        ///     setting.
        /// </summary>
        public override event EventHandler CanExecuteChanged
        {
            // RequerySuggested keeps handlers only weakly, so a subscriber must hold its own
            // reference to stay subscribed.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }

    /// <summary>
    /// Generic variant with the same RequerySuggested routing.
    /// </summary>
    public class AutoCanExecuteCommand<T> : Prism.Commands.DelegateCommand<T>
    {
        public AutoCanExecuteCommand(Action<T> executeMethod) : base(executeMethod) { }

        public AutoCanExecuteCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod) : base(executeMethod, canExecuteMethod) { }

        #region ICommand

        /// <summary>
        ///     get/set method for the CanExecuteChanged event handler, overridden to automatically call RequerySuggested for
        ///     setting.
        /// </summary>
        public override event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        #endregion ICommand
    }
}
