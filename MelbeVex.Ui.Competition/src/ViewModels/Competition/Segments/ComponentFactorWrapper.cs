/*
 * Exposes a ComponentFactorDto's factor, name and short name as bindable properties; each setter
 * writes straight into the wrapped object and then raises a property-changed notification, with no
 * check for an unchanged value.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    public class ComponentFactorWrapper : DirtyIndicationViewModel
    {
        private readonly ComponentFactorDto _componentFactor;

        public decimal Factor
        {
            get => _componentFactor.Factor;
            set
            {
                _componentFactor.Factor = value;
                RaisePropertyChanged();
            }
        }

        public string Name
        {
            get => _componentFactor.Name;
            set
            {
                _componentFactor.Name = value;
                RaisePropertyChanged();
            }
        }

        public string ShortName
        {
            get => _componentFactor.ShortName;
            set
            {
                _componentFactor.ShortName = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The DTO is stored without a null check, so a null argument only fails later, when a
        /// property is first read or written.
        /// </summary>
        public ComponentFactorWrapper(ComponentFactorDto componentFactor)
        {
            _componentFactor = componentFactor;
        }
    }
}
