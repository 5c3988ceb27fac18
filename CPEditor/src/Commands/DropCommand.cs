using System;
using System.Windows.Input;

namespace CPEditor.Commands
{
    /// <summary>
    /// Passes the dropped data object (the command parameter) to the handler.
    /// </summary>
    public class DropCommand : ICommand
    {
        private readonly Action<object> _action;

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public DropCommand(Action<object> action)
        {
            _action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action(parameter);
        }
    }
}
