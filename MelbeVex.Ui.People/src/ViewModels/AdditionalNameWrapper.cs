/*
 * Holds one editable additional name for a single output type, alongside the name generated for
 * that type. Name raises PropertyChanged unless both the old and the new value are empty, so
 * setting an empty name over an empty one stays silent.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Names;

namespace MelbeVex.Ui.People.ViewModels
{
    public class AdditionalNameWrapper : DirtyIndicationViewModel
    {
        #region Private fields
        private string _name;
        #endregion

        #region Public properties
        public string GeneratedName { get; set; }

        public string Label => TypeName.Description();

        public string Name
        {
            get => _name;
            set
            {
                // Example: going from null to "" raises nothing, while "A" to "A" still raises,
                // because only the all-empty case is skipped.
                var isChanged = !string.IsNullOrEmpty(_name) || !string.IsNullOrEmpty(value);
                _name = value;

                if (isChanged) RaisePropertyChanged();
            }
        }

        public OutputNamesType TypeName { get; set; }
        #endregion
    }
}
