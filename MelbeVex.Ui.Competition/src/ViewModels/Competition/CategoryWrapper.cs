/*
 * Wraps a CategoryDto for binding in the competition view, with change notifications. Most
 * properties read and write straight through to Item, while the draw-group counts and the fall,
 * bonus and level-map options are held only in this wrapper. The constructor wires a handler that
 * renames the category whenever Type changes. It also loads the custom level list and starts two
 * hub requests that fill the draw counts and the result-system code later. Those requests are not
 * awaited, so the constructor returns before they answer and the values arrive afterwards through
 * the property setters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using Prism.Mvvm;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Setup;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    public class CategoryWrapper : BindableBase
    {
        #region private fields

        /// <summary>
        /// Competition hub, taken from the service factory once in the constructor and used by both
        /// hub requests.
        /// </summary>
        private readonly IHubProxy _competitionHub;
        /// <summary>
        /// These fields are stored only in the wrapper and are never copied to Item in this class;
        /// each count stays 0 until the draw-group response arrives.
        /// </summary>
        private bool? _calculateFallDeduction;
        private int _countEarlierPart;
        private int _countLastGroupToSkate;
        private int _countRemainingSkaters;
        private int _countSecondLastGroupToSkate;
        private bool? _disableFallInDeduction;
        private bool? _showBonusOption;
        private bool _showCustomLevelList;
        private string _levelMapIndex;
        private bool _showLevelMapIndex;

        #endregion private fields

        #region public properties

        /// <summary>
        /// The getter maps a stored null to false. The setter writes the value only when
        /// CanUseMixedGender allows it and otherwise stores null in Item.
        /// </summary>
        public bool? AllowMixedGender
        {
            get => Item.AllowMixedGender ?? false;
            set
            {
                Item.AllowMixedGender = CanUseMixedGender ? value : null;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Plain wrapper-held options with change notification; they do not touch Item.
        /// </summary>
        public bool? CalculateFallDeduction
        {
            get => _calculateFallDeduction;
            set
            {
                _calculateFallDeduction = value;
                RaisePropertyChanged();
            }
        }

        public bool? ShowBonusOption
        {
            get => _showBonusOption;
            set
            {
                _showBonusOption = value;
                RaisePropertyChanged();
            }
        }

        public string LevelMapIndex
        {
            get => _levelMapIndex;
            set
            {
                _levelMapIndex = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowLevelMapIndex
        {
            get => _showLevelMapIndex;
            set
            {
                _showLevelMapIndex = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Whether the view shows this is governed by IsCalculatorTypeVisible, not by this
        /// property.
        /// </summary>
        public CalculatorTypes? CalculatorType
        {
            get => Item.CalculatorType;
            set
            {
                Item.CalculatorType = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// For SoloIceDance, this is true only while the stored AllowMixedGender is null or false,
        /// because the getter turns null into false.
        /// </summary>
        public bool CanUseMixedGender
        {
            // Pairs, IceDance and SynchronizedSkating always allow mixed gender, and any type not
            // listed never does.
            get
            {
                switch (Item.Type)
                {
                    case CategoryTypeDto.Pairs:
                    case CategoryTypeDto.IceDance:
                    case CategoryTypeDto.SynchronizedSkating:
                        return true;

                    case CategoryTypeDto.SoloIceDance:
                        return AllowMixedGender.HasValue && !AllowMixedGender.Value;

                    default:
                        return false;
                }
            }
        }

        public string CodeIndex
        {
            get => Item.CodeIndex;
            set
            {
                Item.CodeIndex = value;
                RaisePropertyChanged();
            }
        }

        public int CountEarlierPart
        {
            get => _countEarlierPart;
            set
            {
                _countEarlierPart = value;
                RaisePropertyChanged();
            }
        }

        public int CountLastGroupToSkate
        {
            get => _countLastGroupToSkate;

            set
            {
                _countLastGroupToSkate = value;
                RaisePropertyChanged();
            }
        }

        public int CountRemainingSkaters
        {
            get => _countRemainingSkaters;

            set
            {
                _countRemainingSkaters = value;
                RaisePropertyChanged();
            }
        }

        public int CountSecondLastGroupToSkate
        {
            get => _countSecondLastGroupToSkate;
            set
            {
                _countSecondLastGroupToSkate = value;
                RaisePropertyChanged();
            }
        }

        public string CustomLevelName
        {
            get => Item.CustomLevelName;
            set
            {
                Item.CustomLevelName = value;
                RaisePropertyChanged();
            }
        }

        public bool? DisableFallInDeduction
        {
            get => _disableFallInDeduction;

            set
            {
                _disableFallInDeduction = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Get-only and never replaced, so a view bound to it keeps the same instance;
        /// UpdateCustomLevels refills it in place.
        /// </summary>
        public ObservableCollection<CustomLevelDto> CustomLevels { get; } = new ObservableCollection<CustomLevelDto>();

        /// <summary>
        /// The view is notified of changes to this value by the Type handler set up in the
        /// constructor, since Type's own setter does not raise it.
        /// </summary>
        public bool IsCalculatorTypeVisible => CategoryTypeHelper.IsUsCategoryType(Item.Type);
        /// <summary>
        /// After construction this holds true or false, never null; see the constructor.
        /// </summary>
        public bool? IsLanrotroFeature { get; set; }
        public CategoryDto Item { get; }

        /// <summary>
        /// The getter reports a stored null as false, but the setter writes the value unchanged, so
        /// a null from the view is stored as null.
        /// </summary>
        public bool? JudgesSheetsWithoutPpc
        {
            get => Item.JudgesSheetsWithoutPpc ?? false;
            set
            {
                Item.JudgesSheetsWithoutPpc = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// ShowCustomLevelList is recomputed before Level is notified, so listeners reacting to
        /// Level already see the updated flag.
        /// </summary>
        public Level Level
        {
            get => Item.Level;
            set
            {
                Item.Level = value;
                ShowCustomLevelList = CheckCustomLevel();
                RaisePropertyChanged();
            }
        }

        public bool? MultipleAthletesPerJudgesPage
        {
            get => Item.MultipleAthletesPerJudgesPage ?? false;
            set
            {
                Item.MultipleAthletesPerJudgesPage = value;
                RaisePropertyChanged();
            }
        }

        public string Name
        {
            get => Item.Name;
            set
            {
                Item.Name = value;
                RaisePropertyChanged();
            }
        }

        public string ResultSystemCode
        {
            // The setter also notifies ResultSystemCodeLength because that value is derived from
            // the same Item field.
            get => Item.CategoryResultSystemCode;
            set
            {
                Item.CategoryResultSystemCode = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(ResultSystemCodeLength));
            }
        }

        public string ResultSystemCodeLength
        {
            get
            {
                // A null code counts as 0. For example, "AB12" gives "(4)" and null gives "(0)".
                var count = Item.CategoryResultSystemCode?.Length ?? 0;
                return "(" + count + ")";
            }
        }

        public bool ShowCustomLevelList
        {
            get => _showCustomLevelList;
            set
            {
                _showCustomLevelList = value;
                RaisePropertyChanged();
            }
        }

        public int SortOrder
        {
            get => Item.SortOrder;
            set
            {
                Item.SortOrder = value;
                RaisePropertyChanged();
            }
        }

        public CategoryTypeDto Type
        {
            get => Item.Type;
            // Raising Type first runs the constructor's handler, which overwrites Name with the
            // type's description; CanUseMixedGender is notified afterwards.
            set
            {
                Item.Type = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(CanUseMixedGender));
            }
        }

        #endregion public properties

        #region constructor

        public CategoryWrapper(IServiceFactory serviceFactory, CompetitionDto competitionDto, CategoryDto categoryDto, bool? isLanrotroFeature = null)
        {
            _competitionHub = serviceFactory.GetCompetitionHub();
            Item = categoryDto;
            // Any one of the three sources turns the flag on, so an argument of null or false
            // still gives true when either stored judges-sheet option is true.
            IsLanrotroFeature = isLanrotroFeature == true || Item.JudgesSheetsWithoutPpc == true || (Item.MultipleAthletesPerJudgesPage ?? false);

            // Reacts only to Type changes. It replaces Name with Type.Description(), so a manually
            // entered name is lost when the type is switched.
            PropertyChanged += (sender, args) =>
            {
                if (!args.PropertyName.Equals(nameof(Type)))
                {
                    return;
                }

                Name = Type.Description();
                RaisePropertyChanged(nameof(IsCalculatorTypeVisible));
            };

            ShowCustomLevelList = CheckCustomLevel();
            // A null list from the competition leaves CustomLevels empty.
            UpdateCustomLevels(competitionDto.CustomLevels);
            // Both calls start hub requests without awaiting them; their results land later via
            // property setters, which raise change notifications.
            GetDrawGroupInformation();
            GetResultSystemCode();
        }

        #endregion constructor

        #region public methods

        public void UpdateCustomLevels(IList<CustomLevelDto> customLevelList)
        {
            CustomLevels.Clear();
            // Clears first, so the collection always mirrors only the latest list passed in; a
            // null argument simply leaves it empty.
            customLevelList?.ToList().ForEach(dto => CustomLevels.Add(dto));
        }

        #endregion public methods

        #region private methods

        private bool CheckCustomLevel()
        {
            return Item.Level == Level.Custom;
        }

        /// <summary>
        /// Asks the hub for the draw-group figures of this category by its Id and copies the four
        /// counts through their setters, so bound views update.
        /// </summary>
        private async Task GetDrawGroupInformation()
        {
            var request = new GetEntriesRequest
            {
                CategoryId = Item.Id
            };

            var drawResponse = await _competitionHub.Invoke<GetDrawGroupInfoResponse>("GetDrawGroupInfo", request);

            CountEarlierPart = drawResponse.EarlierPart;
            CountLastGroupToSkate = drawResponse.LastGroupToSkate;
            CountRemainingSkaters = drawResponse.RemainingSkaters;
            CountSecondLastGroupToSkate = drawResponse.SecondLastGroupToSkate;
        }

        /// <summary>
        /// Leaves ResultSystemCode unchanged when the hub returns null; otherwise the setter also
        /// refreshes ResultSystemCodeLength.
        /// </summary>
        private async Task GetResultSystemCode()
        {
            var request = new GetEntriesRequest
            {
                CategoryId = Item.Id
            };

            var response = await _competitionHub.Invoke<GetResultSystemCodeResponse>("GetResultSystemCode", request);

            if (response != null)
            {
                ResultSystemCode = response.ResultSystemCode;
            }
        }

        #endregion private methods
    }
}
