/*
 * Wraps a database or backup file name so it can be shown and selected in bound lists, notifying
 * when Name changes.
 */
using DevExpress.Mvvm;

namespace MelbeVex.Ui.Settings.ViewModels.DatabaseManagement
{
    /// <summary>
    ///     Wrapper for database name
    /// </summary>
    public class DatabaseWrapper : ViewModelBase
    {
        private string _name;

        public string Name
        {
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
            get { return _name; }
        }
    }
}
