/*
 * Holds one segment's SegmentParameterDto and SegmentDetailDto for editing. Most scalar setters
 * write into Item and raise PropertyChanged, so the DTO itself carries the edits that
 * FlexibleSegmentDataViewModel later serializes on export. The constructor wraps each component
 * and deduction factor through the injected factories and fills the two validation lists. It then
 * works out the Show flags and connects the two factor collections' DirtyChanged events to
 * SetDirty(true). The scalar setters in this class do not call SetDirty themselves, so only the
 * factor collections mark the wrapper dirty here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Validator;

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    /// <summary>
    /// Editable view over one SegmentParameterDto and its segment details. Setters write straight
    /// through to the DTO, and changes in the factor collections mark this wrapper as dirty.
    /// </summary>
    public class ParameterWrapper : DirtyIndicationViewModel
    {
        /// <summary>
        /// Read only by EnableQualificationCriteria and may be null.
        /// </summary>
        private readonly CompetitionDto _competitionDto;

        public AdditionalTimeDto AdditionalTime
        {
            // When the DTO has no value, this returns the enum's default. Assigning through the
            // setter stores a concrete value, so a DTO with no value gets one once this property
            // is set.
            get => Item.AdditionalTime.GetValueOrDefault();
            set
            {
                Item.AdditionalTime = value;
                RaisePropertyChanged();
            }
        }

        public decimal CreditForHighlight
        {
            get => Item.CreditForHighlight;
            set
            {
                Item.CreditForHighlight = value;
                RaisePropertyChanged();
            }
        }

        public string CustomValidationName
        {
            get => Item.CustomValidationName;
            set
            {
                Item.CustomValidationName = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Qualification criteria can be edited for multi-sport competitions or for custom
        /// parameters. A null competition counts as not multi-sport.
        /// </summary>
        public bool EnableQualificationCriteria => (_competitionDto?.IsMultiSportCompetition ?? false) || Item.IsCustom;

        public decimal GeneralComponentFactor
        {
            get => Item.GeneralComponentFactor;
            set
            {
                Item.GeneralComponentFactor = value;
                RaisePropertyChanged();
            }
        }

        public decimal GeneralSegmentFactor
        {
            get => Item.GeneralSegmentFactor;
            set
            {
                Item.GeneralSegmentFactor = value;
                RaisePropertyChanged();
            }
        }

        public int Id => Item.Id;
        public bool IsCustom => Item.IsCustom;
        /// <summary>
        /// This is the same DTO instance passed to the constructor, not a copy, so every setter
        /// here changes the caller's object.
        /// </summary>
        public SegmentParameterDto Item { get; }

        public TimeSpan? PerformanceTime
        {
            get => Item.PerformanceTime;
            set
            {
                Item.PerformanceTime = value;
                RaisePropertyChanged();
            }
        }

        public PriorityDto Priority
        {
            get => Item.Priority;
            set
            {
                Item.Priority = value;
                RaisePropertyChanged();
            }
        }

        public QualificationCriteriaDto QualificationCriteria
        {
            // This value is stored on SegmentDetails, not on Item, so it is not part of the
            // exported SegmentParameterDto.
            get => SegmentDetails.QualificationCriteria;
            // The flag is recomputed from SegmentDetails.NumberQualified, not from the assigned
            // criteria. For example, setting criteria while NumberQualified is 0 still leaves
            // ShowQualificationCriteria false.
            set
            {
                SegmentDetails.QualificationCriteria = value;
                ShowQualificationCriteria = CheckQualificationCriteria();
                RaisePropertyChanged();
            }
        }

        public decimal RepetitionFactor
        {
            get => Item.RepetitionFactor;
            set
            {
                Item.RepetitionFactor = value;
                RaisePropertyChanged();
            }
        }

        public SegmentDetailDto SegmentDetails { get; }

        public decimal SequenceFactor
        {
            get => Item.SequenceFactor;
            set
            {
                Item.SequenceFactor = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// These flags are plain auto-properties. They are set by the constructor, and the first
        /// two are also updated by the VerificationRule and QualificationCriteria setters.
        /// </summary>
        public bool ShowCustomVerificationList { get; set; }
        public bool ShowQualificationCriteria { get; set; }
        public bool ShowVerificationList { get; set; }

        public TimeSpan? StartSecondHalf
        {
            get => Item.StartSecondHalf;
            set
            {
                Item.StartSecondHalf = value;
                RaisePropertyChanged();
            }
        }

        public string ValidationName
        {
            get => Item.ValidationName;
            set
            {
                // An empty selection is stored as null, so the blank first entry of Validations
                // means no validation.
                Item.ValidationName = string.IsNullOrEmpty(value) ? null : value;
                RaisePropertyChanged();
            }
        }

        public bool VarietyBonus
        {
            get => Item.VarietyBonus;
            set
            {
                Item.VarietyBonus = value;
                RaisePropertyChanged();
            }
        }

        public VerificationRuleDto VerificationRule
        {
            // A missing rule reads as the enum's default value, while CheckCustomVerificationRule
            // compares the stored nullable value directly.
            get => Item.VerificationRule.GetValueOrDefault();
            set
            {
                Item.VerificationRule = value;
                // Kept in step with the rule, so the custom list shows only for
                // VerificationRuleDto.Custom.
                ShowCustomVerificationList = CheckCustomVerificationRule();
                // The dependent flag is announced before the rule itself, so a binding that reacts
                // to VerificationRule already sees the updated ShowCustomVerificationList.
                RaisePropertyChanged(nameof(ShowCustomVerificationList));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// DirtyChanged from this collection and from DeductionFactors is routed to
        /// CollectionOnDirtyChanged by the constructor.
        /// </summary>
        public DirtyObservableCollection<ComponentFactorWrapper> ComponentFactors { get; } =
            new DirtyObservableCollection<ComponentFactorWrapper>();

        /// <summary>
        /// CustomValidations and Validations are plain ObservableCollections, so changing them
        /// raises no dirty signal.
        /// </summary>
        public ObservableCollection<ValidationDto> CustomValidations { get; } = new ObservableCollection<ValidationDto>();
        public DirtyObservableCollection<DeductionFactorWrapper> DeductionFactors { get; } = new DirtyObservableCollection<DeductionFactorWrapper>();
        public ObservableCollection<string> Validations { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Only the displayed collection is replaced. Item.CustomValidations is left unchanged, so
        /// an export still writes the DTO's original list.
        /// </summary>
        public void UpdateCustomValidations(IList<ValidationDto> validationDtoList)
        {
            CustomValidations.Clear();
            // A null list leaves the collection empty.
            validationDtoList?.ToList().ForEach(dto => { CustomValidations.Add(dto); });
        }

        /// <summary>
        /// segmentParameterDto and segmentDetailDto must be non-null, because Item is read here and
        /// SegmentDetails is read by CheckQualificationCriteria. The factor and validation lists
        /// inside Item may be null.
        /// </summary>
        public ParameterWrapper(CompetitionDto competitionDto, SegmentParameterDto segmentParameterDto,
            SegmentDetailDto segmentDetailDto,
            IComponentFactorWrapperFactory componentFactorWrapperFactory,
            IDeductionFactorWrapperFactory deductionFactorWrapperFactory)
        {
            _competitionDto = competitionDto;
            SegmentDetails = segmentDetailDto;
            Item = segmentParameterDto;
            // The collections are filled before the DirtyChanged handlers are attached further
            // down, so any dirty signal from these initial adds reaches no handler.
            Item.ComponentFactors?.ToList()
                .ForEach(factor => { ComponentFactors.Add(componentFactorWrapperFactory.Create(factor)); });
            Item.DeductionFactors?.ToList()
                .ForEach(factor => { DeductionFactors.Add(deductionFactorWrapperFactory.Create(factor)); });
            UpdateCustomValidations(Item.CustomValidations);
            UpdateValidations(Item.Validations);
            // The flags are computed only after the lists are filled, because
            // CheckVerificationRule reads the same Item.Validations data.
            ShowCustomVerificationList = CheckCustomVerificationRule();
            ShowVerificationList = CheckVerificationRule();
            ShowQualificationCriteria = CheckQualificationCriteria();
            ComponentFactors.DirtyChanged += CollectionOnDirtyChanged;
            DeductionFactors.DirtyChanged += CollectionOnDirtyChanged;
        }

        /// <summary>
        /// A null rule compares unequal to Custom and gives false.
        /// </summary>
        private bool CheckCustomVerificationRule()
        {
            return Item.VerificationRule == VerificationRuleDto.Custom;
        }

        private bool CheckQualificationCriteria()
        {
            // For example, NumberQualified 0 gives false and 3 gives true.
            return SegmentDetails.NumberQualified > 0;
        }

        /// <summary>
        /// For example, ["", null] counts 0 and gives false, while ["A"] counts 1 and gives true. A
        /// null list makes the lifted comparison false.
        /// </summary>
        private bool CheckVerificationRule()
        {
            // A null Item.Validations counts as no validations, as in UpdateValidations.
            return Item.Validations?.Count(s => !string.IsNullOrEmpty(s)) > 0;
        }

        /// <summary>
        /// The sender and the collection's own dirty state are ignored. Any DirtyChanged from
        /// either collection passes true.
        /// </summary>
        private void CollectionOnDirtyChanged(object sender, System.EventArgs args)
        {
            SetDirty(true);
        }

        /// <summary>
        /// Called only from the constructor, so the list shown is fixed at construction.
        /// </summary>
        private void UpdateValidations(IList<string> validationList)
        {
            Validations.Clear();
            // The leading empty entry lets the user pick no validation. ValidationName maps it
            // back to null.
            Validations.Add("");
            validationList?.ToList().ForEach(dto => { Validations.Add(dto); });
        }

        /// <summary>
        /// The finalizer removes the two handlers added in the constructor. It runs only when the
        /// garbage collector finalizes this object, not at a set point.
        /// </summary>
        ~ParameterWrapper()
        {
            ComponentFactors.DirtyChanged -= CollectionOnDirtyChanged;
            DeductionFactors.DirtyChanged -= CollectionOnDirtyChanged;
        }
    }
}
