using ServiceContracts.Events.Segments;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary>
/// Wrapper for start list competitor dto
/// </summary>
public class CompetitorWrapper : StartListCompetitorDto, INotifyPropertyChanged
{
    #region Constructor

    /// <summary>
    /// Wrapper for start list competitor dto
    /// </summary>
    public CompetitorWrapper()
    {
        // Highlights the last drawn competitor for 5 seconds, then clears the highlight and stops
        // the timer.
        _timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(5)
        };
        _timer.Tick += (sender, args) =>
        {
            IsLastDrawn = false;
            _timer.Stop();
        };
    }

    #endregion

    #region Public events

    /// <summary>
    /// Property changed event
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Public properties

    /// <summary> Draw group result string </summary>
    public string DrawGroupInfoString { get; set; }

    /// <summary>
    /// Flag
    /// </summary>
    public BitmapImage Flag
    {
        get => _flag;
        set
        {
            _flag = value;
            RaisePropertyChanged();
        }
    }

    /// <summary> index </summary>
    public int Index { get; set; }

    /// <summary> Is even warmup group </summary>
    public bool IsEvenWarmupGroup => WarmupGroup % 2 == 0;

    /// <summary>
    /// Is last drawn
    /// </summary>
    public bool IsLastDrawn
    {
        get => _isLastDrawn;
        set
        {
            _isLastDrawn = value;
            RaisePropertyChanged();

            if (_isLastDrawn)
            {
                // Calling Start on a running DispatcherTimer restarts its interval, so marking
                // again keeps the highlight for a full 5 seconds from the latest mark.
                _timer.Start();
            }
        }
    }

    /// <summary>
    /// Is visible
    /// </summary>
    public bool IsVisible => StartNumber != 0;

    /// <summary> show draw group info </summary>
    public bool ShowDrawGroupInfoString { get; set; }

    /// <summary>
    /// String representation of the start number
    /// </summary>
    public string StartNumberString => StartNumber != 0
        ? StartNumber.ToString()
        : string.Empty;

    /// <summary> WarmupGroup </summary>
    public int WarmupGroup
    {
        get => _warmupGroup;
        set
        {
            _warmupGroup = value;
            RaisePropertyChanged();
            RaisePropertyChanged(nameof(IsEvenWarmupGroup));
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Trigger the visible markers
    /// </summary>
    public void TriggerMarking()
    {
        IsLastDrawn = true;
    }

    #endregion

    #region Private fields

    private readonly DispatcherTimer _timer;
    private BitmapImage _flag;
    private bool _isLastDrawn;
    private int _warmupGroup;

    #endregion

    #region Private methods

    /// <summary>
    /// Raise the property change event for the caller
    /// </summary>
    /// <param name="propertyName">Name of the changed property</param>
    protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
}
