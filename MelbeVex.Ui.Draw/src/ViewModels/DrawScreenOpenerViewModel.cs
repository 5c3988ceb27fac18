/*
 * Keeps the opener screen's selection and display settings in step with events from the event
 * aggregator and with the draw settings held by the settings hub. The constructor subscribes to
 * three events. A tree selection copies the competition, category and segment, and reloads unless
 * a segment was picked. A settings-saved event reloads. A redirected selection, which the screen
 * wrapper publishes when it shows a host or switches views, stores the selection and reloads. Each
 * reload replaces the logo, free text and background values, and every property setter raises a
 * change notification for the bound view.
 */
using MelbeVex.Ui.Draw.Events;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using System;
using System.Windows;
using System.Windows.Controls;
using CompetitionDto = ServiceContracts.Events.CompetitionDto;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary>
/// Draw Screen Opener View model
/// </summary>
public class DrawScreenOpenerViewModel : DevExpress.Mvvm.ViewModelBase
{
    #region Constructor

    /// <summary>
    /// Draw Screen Opener View model
    /// </summary>
    public DrawScreenOpenerViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
    {
        _settingsHub = factory.GetSettingsHub();

        eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelection);
        // A save elsewhere triggers a reload, and the event payload is ignored.
        eventAggregator.GetEvent<DrawSettingsSavedEvent>().Subscribe(x => LoadSettings());
        eventAggregator.GetEvent<RedirectSelectedSegmentEvent>().Subscribe(
            args =>
            {
                // The redirect writes the backing fields directly, so no change notification is
                // raised for the three selection properties; only the settings loaded next notify
                // the view.
                _selectedSegment = args.SelectedSegment;
                _selectedCategory = args.SelectedCategory;
                _selectedCompetition = args.SelectedCompetition;
                LoadSettings();
            });
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Backgroundimagepath
    /// </summary>
    public string BackgroundImagePath
    {
        get => _backgroundImagePath;
        set
        {
            _backgroundImagePath = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Freetext
    /// </summary>
    public string FreeText
    {
        get => _freeText;
        set
        {
            _freeText = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Logoonepath
    /// </summary>
    public string LogoOnePath
    {
        get => _logoOnePath;
        set
        {
            _logoOnePath = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Logotwopath
    /// </summary>
    public string LogoTwoPath
    {
        get => _logoTwoPath;
        set
        {
            _logoTwoPath = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Selectedcategory
    /// </summary>
    public CategoryDto SelectedCategory
    {
        get => _selectedCategory;
        set
        {
            _selectedCategory = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Selectedcompetition
    /// </summary>
    public CompetitionDto SelectedCompetition
    {
        get => _selectedCompetition;
        set
        {
            _selectedCompetition = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Selectedsegment
    /// </summary>
    public SegmentDto SelectedSegment
    {
        get => _selectedSegment;
        set
        {
            _selectedSegment = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Showlogoone
    /// </summary>
    public bool ShowLogoOne
    {
        get => _showLogoOne;
        set
        {
            _showLogoOne = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Showlogotwo
    /// </summary>
    public bool ShowLogoTwo
    {
        get => _showLogoTwo;
        set
        {
            _showLogoTwo = value;
            RaisePropertyChanged();
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Runs as async void from event handlers, so the caller returns at the await. The six
    /// properties are set only when the hub answers, each raising its own change notification. The
    /// request is sent empty, so no part of the current selection goes with it.
    /// </summary>
    private async void LoadSettings()
    {
        DrawSettingsRequest request = new();

        DrawSettingsResponse response = await _settingsHub.Invoke<DrawSettingsResponse>("GetDrawSettings", request);

        ShowLogoOne = response.ShowLogoOne;
        ShowLogoTwo = response.ShowLogoTwo;
        LogoOnePath = response.DrawLogoOnePath;
        LogoTwoPath = response.DrawLogoTwoPath;
        FreeText = response.DrawFreeText;
        BackgroundImagePath = response.DrawBackgroundPath;
    }

    private void OnTreeSelection(SelectedCompetitionTreeItemChangedArgs args)
    {
        SelectedCompetition = args.SelectedCompetition;
        SelectedCategory = args.SelectedCategory;
        SelectedSegment = args.SelectedSegment;

        // Selecting a segment updates the three selections without reloading; any other tree item
        // type fetches the settings again.
        if (args.SelectedType != TreeViewSelectionTypes.Segment)
        {
            LoadSettings();
        }
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Hub proxy taken from the factory once in the constructor and used for every GetDrawSettings
    /// call.
    /// </summary>
    private readonly IHubProxy _settingsHub;
    private string _backgroundImagePath;
    private string _freeText;
    private string _logoOnePath;
    private string _logoTwoPath;
    private CategoryDto _selectedCategory;
    private CompetitionDto _selectedCompetition;
    private SegmentDto _selectedSegment;
    private bool _showLogoOne;
    private bool _showLogoTwo;

    #endregion
}
