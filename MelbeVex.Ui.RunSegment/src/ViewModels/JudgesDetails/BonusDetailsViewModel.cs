/*
 * Holds the bonus and variety bonus pushed by the live handler and works out whether the bonus
 * display is visible. The constructor subscribes HandleBonus to the "PublishBonusChanges" message.
 * Each message sets Bonus and then VarietyBonus. Each of those setters recomputes IsBonusVisible
 * before it raises its own change notification.
 */
using System.Runtime.CompilerServices;
using MelbeVex.Ui.Infrastructure.Interfaces;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    using DevExpress.Mvvm;

    public class BonusDetailsViewModel : BindableBase, IBonusDetailsViewModel
    {
        private decimal _bonus;
        private bool _isVisible;
        private decimal _varietyBonus;

        public decimal Bonus
        {
            get => _bonus;
            set
            {
                _bonus = value;
                CheckIsVisible();
                RaisePropertyChanged();
            }
        }
        
        public bool IsBonusVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }
        
        public decimal VarietyBonus
        {
            get => _varietyBonus;
            set
            {
                _varietyBonus = value;
                CheckIsVisible();
                RaisePropertyChanged();
            }
        }

        public BonusDetailsViewModel(ILiveHandler liveHandler)
        {
            liveHandler.On<BonusDetails>("PublishBonusChanges", HandleBonus);
        }

        /// <summary>
        /// The bonus is visible when either value is positive. For example, Bonus 0 and
        /// VarietyBonus 0.5 give true, while both at 0 or below give false.
        /// </summary>
        private void CheckIsVisible()
        {
            IsBonusVisible = _bonus > 0 || _varietyBonus > 0;
        }

        private void HandleBonus(BonusDetails bonusDetails)
        {
            // Bonus is assigned first. Until the next line runs, visibility is computed from the
            // new bonus and the previous variety bonus.
            Bonus = bonusDetails.Bonus;
            VarietyBonus = bonusDetails.VarietyBonus;
        }
    }
}
