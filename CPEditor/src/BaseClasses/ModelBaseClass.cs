/*
 * Base for bindable models: OnPropertyChanged raises PropertyChanged for a named property, and
 * does nothing when nobody subscribes.
 */
using System.ComponentModel;

namespace CPEditor.BaseClasses
{
    public abstract class ModelBaseClass : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
