/*
 * Exposes one difficulty combination to the view. Name reads and writes go straight to the wrapped
 * object, and each write raises change notification; Item hands back that same object.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
    public class DifficultyCombinationWrapper : DirtyIndicationViewModel
    {
        private readonly DifficultyCombinationDto _item;

        public string Name
        {
            get => _item.Name;
            set
            {
                _item.Name = value;
                RaisePropertyChanged();
            }
        }

        public DifficultyCombinationDto Item => _item;

        public DifficultyCombinationWrapper(DifficultyCombinationDto difficultyCombination)
        {
            _item = difficultyCombination;
        }
    }
}
