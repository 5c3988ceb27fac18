/*
 * Bindable record of an official's function, name and nation. Each setter stores the value and
 * raises a change notification for its own property, even when the same value is assigned again.
 */
using DevExpress.Mvvm;

namespace MelbeVex.Ui.Draw.ViewModels
{
    public class CustomOfficial : ViewModelBase
    {
        #region Private Fields

        private string _function;
        private string _name;
        private string _nation;

        #endregion Private Fields

        #region Public Properties

        public string Function
        {
            get
            {
                return _function;
            }
            set
            {
                _function = value;
                // The parameterless call takes the calling property's name, so the notification is
                // for Function.
                RaisePropertyChanged();
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        public string Nation
        {
            get
            {
                return _nation;
            }
            set
            {
                _nation = value;
                RaisePropertyChanged();
            }
        }
        #endregion Public Properties
    }
}
