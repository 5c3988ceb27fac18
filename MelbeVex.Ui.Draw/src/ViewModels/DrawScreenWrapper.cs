/*
 * Represents one physical screen, or a preview window, that can host the draw display, and chooses
 * which draw view it shows. A region manager created per wrapper is handed to the host factory and
 * used for all navigation. The wrapper caches the latest tree selection and draw screen type from
 * the event aggregator. Showing the host or changing the type republishes the cached selection and
 * navigates the DrawMain region to the matching view.
 */
using DevExpress.Mvvm;
using MelbeVex.Ui.Draw.Events;
using MelbeVex.Ui.Draw.Views;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Regions;
using DradeZa.Flags;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary> Draw screen wrapper </summary>
public class DrawScreenWrapper : ViewModelBase
{
    #region Constructor

    /// <summary>
    /// Draw screen wrapper
    /// </summary>
    public DrawScreenWrapper(IEventAggregator eventAggregator, Screen screen)
    {
        _screen = screen;
        _regionManager = new RegionManager();
        CommandShowHide = new DelegateCommand(OnShowHide);

        eventAggregator.GetEvent<DrawScreenSelectionEvent>().Subscribe(OnScreenChanged);
        eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Show hide command
    /// </summary>
    public ICommand CommandShowHide { get; }

    /// <summary>
    /// Device name
    /// </summary>
    public string DeviceName => IsPreview ? "Preview" : DisplayHelper.GetDisplayName(_screen?.DeviceName);

    /// <summary>
    /// Draw screen host factory
    /// </summary>
    public IDrawScreenHostFactory DrawScreenHostFactory { get; set; }

    /// <summary>
    /// Event aggregator
    /// </summary>
    public IEventAggregator EventAggregator { get; set; }

    /// <summary>
    /// Is preview
    /// </summary>
    public bool IsPreview { get; set; }

    /// <summary>
    /// Is visible
    /// </summary>
    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            _isVisible = value;
            RaisePropertyChanged();
            // Setting the property raises the notification and immediately creates or tears down
            // the host window. The command calls the same handler and acts on the current value.
            OnShowHide();
        }
    }

    #endregion

    #region Event handlers

    private void OnScreenChanged(DrawScreenSelectionArgs args)
    {
        _lastDrawScreen = args.Type;
        // The type is stored first so that a host created later can replay it. The navigation is
        // marshalled onto the WPF UI thread and runs synchronously there.
        System.Windows.Application.Current.Dispatcher.Invoke(() => SetView(args.Type));
    }

    private void OnShowHide()
    {
        if (!IsVisible)
        {
            if (_host != null)
            {
                _host.Close();
                DrawScreenHostFactory.Dispose(_host);
            }

            return;
        }

        _host = DrawScreenHostFactory.Create(_regionManager);

        // Preview mode uses an ordinary bordered 1280x800 window and watches its Closing event, so
        // closing it by hand clears IsVisible. A full-screen host instead fills the screen's
        // working area.
        if (IsPreview)
        {
            _host.Window.AllowsTransparency = false;
            _host.Window.WindowStyle = WindowStyle.SingleBorderWindow;
            _host.Width = 1280;
            _host.Height = 800;
            _host.Window.Closing += WindowOnClosing;
        }
        else
        {
            _host.Top = _screen.WorkingArea.Top;
            _host.Left = _screen.WorkingArea.Left;
            _host.Width = _screen.WorkingArea.Width;
            _host.Height = _screen.WorkingArea.Height;
        }
        _host.Show();

        // Needed to set the view from the selection that was made before the view was instantiated.
        SetView(_lastDrawScreen);

        // SetView has already published the cached selection once; this repeats it after the
        // navigation request has been made.
        EventAggregator
            .GetEvent<RedirectSelectedSegmentEvent>()
            .Publish(_treeSelectionData);
    }

    private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
    {
        _treeSelectionData = args;
    }

    #endregion

    #region Private methods

    private void SetView(DrawScreenType type)
    {
        // The cached tree selection, null until the tree has raised one, is published before
        // navigating so that view models listening for the redirect hold the current selection.
        EventAggregator
            .GetEvent<RedirectSelectedSegmentEvent>()
            .Publish(_treeSelectionData);

        switch (type)
        {
            case DrawScreenType.Opener:
                _regionManager.RequestNavigate("DrawMain", "DrawScreenOpenerView");
                break;
            case DrawScreenType.Entries:
                _regionManager.RequestNavigate("DrawMain", "DrawScreenEntriesView");
                break;
            case DrawScreenType.Officials:
                _regionManager.RequestNavigate("DrawMain", "DrawScreenOfficialsView");
                break;
            case DrawScreenType.Draw:
                _regionManager.RequestNavigate("DrawMain", "DrawScreenDrawView");
                break;
            case DrawScreenType.Results:
                _regionManager.RequestNavigate("DrawMain", "DrawScreenResultView");
                break;
        }
    }

    private void WindowOnClosing(object sender, CancelEventArgs e)
    {
        _host.Window.Closing -= WindowOnClosing;
        // The backing field is set instead of IsVisible because the setter would call OnShowHide,
        // which would close and dispose the host that is already closing. The notification is
        // raised by hand to update bindings.
        _isVisible = false;
        RaisePropertyChanged(nameof(IsVisible));
    }
    #endregion

    #region Private fields

    private readonly IRegionManager _regionManager;
    private readonly Screen _screen;
    private IDrawScreenHost _host;
    private bool _isVisible;
    private DrawScreenType _lastDrawScreen;
    private SelectedCompetitionTreeItemChangedArgs _treeSelectionData;

    #endregion
}
