/*
 * Wraps a competition parameter DTO and its details DTO so a view can pick custom setups and
 * validations. The constructor fills three observable lists from the parameter DTO, and the Update
 * methods can refill them later in place. One list holds the plain setups and another holds the
 * same setups after a leading "None" entry. The XML properties raise change notifications with
 * dirty indication switched off. The two selection properties raise their own name-changed events
 * instead of property-change notifications.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Events;
using ServiceContracts.Events.Parameter;
using ServiceContracts.Setup;
using ServiceContracts.Validator;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    public class SetupWrapper : DirtyIndicationViewModel
    {
        private const string DEFAULT_SETUP_NAME = "None";
        private string _customSetupXml;
        private string _customValidationXml;
        private IFlexibleCompetitionDataViewModel _flexibleCompetitionDataViewModel;
        private string _selectedCustomSetup;
        private string _selectedCustomValidation;

        /// <summary>
        /// CustomSetupName reads and writes this DTO directly, so the name lives on the details
        /// object, not in the wrapper.
        /// </summary>
        public CompetitionDetailsDto CompetitionDetails { get; }

        public string CustomSetupName
        {
            get => CompetitionDetails.CustomSetupName;
            set
            {
                CompetitionDetails.CustomSetupName = value;
                RaisePropertyChanged();
            }
        }

        public string CustomSetupXml
        {
            get => _customSetupXml;
            set
            {
                _customSetupXml = value;
                // EnableDirtyNotification is off only while this notification is raised and is
                // turned back on straight after. Assigning XML this way does not take part in the
                // base class's dirty indication the way CustomSetupName does.
                EnableDirtyNotification = false;
                RaisePropertyChanged();
                EnableDirtyNotification = true;
            }
        }

        public string CustomValidationXml
        {
            get => _customValidationXml;
            set
            {
                _customValidationXml = value;
                EnableDirtyNotification = false;
                RaisePropertyChanged();
                EnableDirtyNotification = true;
            }
        }

        public ObservableCollection<SetupDto> CustomSetups { get; } = new ObservableCollection<SetupDto>();

        public ObservableCollection<SetupDto> CustomSetupsWithIsu { get; } = new ObservableCollection<SetupDto>();

        public ObservableCollection<ValidationDto> CustomValidations { get; } = new ObservableCollection<ValidationDto>();

        public IFlexibleCompetitionDataViewModel FlexibleCompetitionDataViewModel
        {
            get => _flexibleCompetitionDataViewModel;
            set
            {
                _flexibleCompetitionDataViewModel = value;
                RaisePropertyChanged();
            }
        }

        public CompetitionParameterDto Item { get; }

        /// <summary>
        /// Raises no property-change notification, only CustomSetupNameChanged with the new name. A
        /// null value is passed on unchanged.
        /// </summary>
        public string SelectedCustomSetup
        {
            get => _selectedCustomSetup;
            set
            {
                _selectedCustomSetup = value;
                CustomSetupNameChanged?.Invoke(this, new ChangeSetupNameEventArgs { Name = value });
            }
        }

        public string SelectedCustomValidation
        {
            get => _selectedCustomValidation;
            set
            {
                _selectedCustomValidation = value;
                CustomValidationNameChanged?.Invoke(this, new ChangeValidationNameEventArgs { Name = value });
            }
        }

        public delegate void CustomSetupNameChangedHandler(object sender, ChangeSetupNameEventArgs args);

        public delegate void CustomValidationNameChangedHandler(object sender, ChangeValidationNameEventArgs args);

        public event CustomSetupNameChangedHandler CustomSetupNameChanged;

        public event CustomValidationNameChangedHandler CustomValidationNameChanged;

        /// <summary>
        /// Both lists are filled from Item, so competitionParameterDto must not be null.
        /// </summary>
        public SetupWrapper(CompetitionParameterDto competitionParameterDto, CompetitionDetailsDto competitionDetailsDto)
        {
            Item = competitionParameterDto;
            CompetitionDetails = competitionDetailsDto;

            UpdateCustomSetups(Item.CustomSetups);
            UpdateCustomValidations(Item.CustomValidations);
        }

        /// <summary>
        /// Clears and refills the existing collections rather than replacing them, so bindings keep
        /// the same instances. Example: [A, B] gives CustomSetups [A, B] and CustomSetupsWithIsu
        /// [None, A, B]. Null gives [] and [None]. Duplicates are kept as given.
        /// </summary>
        public void UpdateCustomSetups(IList<SetupDto> setupDtoList)
        {
            CustomSetups.Clear();

            if (setupDtoList != null)
                setupDtoList.ToList().ForEach(dto => CustomSetups.Add(dto));

            CustomSetupsWithIsu.Clear();
            CustomSetupsWithIsu.Add(new SetupDto { Name = DEFAULT_SETUP_NAME, Title = DEFAULT_SETUP_NAME });

            if (setupDtoList != null)
                setupDtoList.ToList().ForEach(dto => CustomSetupsWithIsu.Add(dto));
        }

        /// <summary>
        /// Same clear-and-refill pattern as the setups, with no leading default entry; null leaves
        /// the list empty.
        /// </summary>
        public void UpdateCustomValidations(IList<ValidationDto> validationDtoList)
        {
            CustomValidations.Clear();

            if (validationDtoList != null)
                validationDtoList.ToList().ForEach(dto => CustomValidations.Add(dto));
        }
    }
}
