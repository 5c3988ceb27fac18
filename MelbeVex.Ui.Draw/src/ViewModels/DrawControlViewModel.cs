/*
 * View model for the draw control panel: it lists the machine's screens as draw output devices and
 * holds the selected draw screen type. A TreeViewSelectionChangedEvent enables the panel only when
 * a segment is selected, shows the result option only for result segments, and fills the
 * category's competition segment name. Assigning ScreenType publishes a DrawScreenSelectionEvent,
 * so subscribers switch screens.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Mvvm;
using MelbeVex.Ui.Draw.Events;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Draw.ViewModels
{
    public class DrawControlViewModel : ViewModelBase
    {
        #region Private Fields

        private readonly IEventAggregator _eventAggregator;
        private bool _isEnabled;
        private bool _isResultScreenVisible;
        private DrawScreenType _screenType;
        private string _shortSegmentShortName;

        #endregion Private Fields

        #region Public Properties

        public ObservableCollection<DrawScreenWrapper> Devices { get; set; }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                _isEnabled = value;
                RaisePropertyChanged();
            }
        }

        public bool IsResultScreenVisible
        {
            get
            {
                return _isResultScreenVisible;
            }

            set
            {
                _isResultScreenVisible = value;
                RaisePropertyChanged();
            }
        }

        public DrawScreenType ScreenType
        {
            get
            {
                return _screenType;
            }

            set
            {
                _screenType = value;
                RaisePropertyChanged();
                // Publishes on every assignment, even when the value is unchanged.
                _eventAggregator.GetEvent<DrawScreenSelectionEvent>().Publish(new DrawScreenSelectionArgs { Type = _screenType });
            }
        }

        public string ShortSegmentShortName
        {
            get
            {
                return _shortSegmentShortName;
            }

            set
            {
                _shortSegmentShortName = value;
                RaisePropertyChanged();
            }
        }

        #endregion Public Properties

        #region Public Constructors

        public DrawControlViewModel(IEventAggregator eventAggregator, IDrawScreenWrapperFactory drawScreenWrapperFactory)
        {
            _eventAggregator = eventAggregator;

            Devices = new ObservableCollection<DrawScreenWrapper>();

            // The primary screen goes in first and is flagged as preview, so it heads the list.
            // All other screens follow in AllScreens order, and the list is built only once.
            var primaryScreen = Screen.AllScreens.FirstOrDefault(screen => screen.Primary);
            if (primaryScreen != null)
            {
                var device = drawScreenWrapperFactory.Create(primaryScreen);
                device.IsPreview = true;
                Devices.Add(device);
            }

            foreach (var screen in Screen.AllScreens.Where(screen => !screen.Primary))
            {
                Devices.Add(drawScreenWrapperFactory.Create(screen));
            }

            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
        }
        #endregion Public Constructors

        #region Private Methods

        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            IsEnabled = args.SelectedSegment != null;
            IsResultScreenVisible = args.SelectedSegment != null &&
                                    args.SelectedSegment.SegmentType == SegmentTypeDto.Result;
            // Takes the first competition segment of the selected category, if any. Its name is
            // shown only while a result segment is selected.
            var segment = args.SelectedCategory?.Segments.FirstOrDefault(s => s.SegmentType == SegmentTypeDto.Competition);
            if (segment != null && args.SelectedSegment != null &&
                args.SelectedSegment.SegmentType == SegmentTypeDto.Result)
            {
                // Falls back to the full name when ShortName is empty; for example, an empty
                // ShortName and a Name of "Free" shows "Free".
                ShortSegmentShortName = !string.IsNullOrEmpty(segment.ShortName) ? segment.ShortName : segment.Name;
            }
            else
            {
                ShortSegmentShortName = string.Empty;
            }

            // When the Results screen is selected but the new selection is not a result segment,
            // it switches to Entries. The setter already publishes once, and the next line
            // publishes the same Entries selection again, so subscribers receive it twice.
            if (!IsResultScreenVisible && ScreenType == DrawScreenType.Results)
            {
                ScreenType = DrawScreenType.Entries;
                _eventAggregator.GetEvent<DrawScreenSelectionEvent>().Publish(new DrawScreenSelectionArgs { Type = _screenType });
            }
        }

        #endregion Private Methods
    }
}
