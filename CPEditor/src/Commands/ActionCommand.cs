using System;
using System.Windows.Input;

namespace CPEditor.Commands
{
    /// <summary>
    /// Always executable command that runs an action and ignores its parameter.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly Action _action;

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public ActionCommand(Action action)
        {
            _action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
