using System;
using System.Windows.Input;
using Microsoft.Win32;

namespace CPEditor.Commands
{
    /// <summary>
    /// Asks for one or more .cp files and passes the chosen paths to the handler; nothing happens
    /// when the dialog is cancelled.
    /// </summary>
    public class LoadCommand : ICommand
    {
        private readonly Action<string[]> _action;

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public LoadCommand(Action<string[]> action)
        {
            _action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "CP files (*.cp)|*.cp|All files (*.*)|*.*",
                Multiselect = true
            };
            if (dialog.ShowDialog() == true)
                _action(dialog.FileNames);
        }
    }
}
