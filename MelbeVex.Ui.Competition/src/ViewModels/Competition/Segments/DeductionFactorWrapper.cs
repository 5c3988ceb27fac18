/*
 * Wraps a deduction factor DTO for binding. Each setter writes straight into the wrapped DTO, so
 * the caller's object sees the change, and then raises change notification.
 */
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    public class DeductionFactorWrapper : Ui.Infrastructure.ViewModels.DirtyIndicationViewModel
    {
        /// <summary>
        /// Held by reference and never null-checked; a null DTO makes every property access throw
        /// NullReferenceException.
        /// </summary>
        private readonly DeductionFactorDto _deductionFactor;

        public string DeductionName
        {
            get { return _deductionFactor.Name; }
            set
            {
                _deductionFactor.Name = value;
                RaisePropertyChanged();
            }
        }

        public decimal Factor
        {
            get { return _deductionFactor.Factor; }
            set
            {
                _deductionFactor.Factor = value;
                RaisePropertyChanged();
            }
        }

        public ResponsibleDto Responsible
        {
            get { return _deductionFactor.Responsible; }
            set
            {
                _deductionFactor.Responsible = value;
                RaisePropertyChanged();
            }
        }

        public string Value
        {
            get { return _deductionFactor.Value; }
            set
            {
                _deductionFactor.Value = value;
                RaisePropertyChanged();
            }
        }

        public DeductionFactorWrapper(DeductionFactorDto deductionFactor) { _deductionFactor = deductionFactor; }
    }
}
