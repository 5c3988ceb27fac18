using DevExpress.Mvvm;
using MelbeVex.Ui.Draw.Events;
using Prism.Events;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary>
/// Main Draw view model
/// </summary>
public class DrawMainViewModel : ViewModelBase
{
    #region Constructor

    /// <summary>
    /// Main view model
    /// </summary>
    public DrawMainViewModel(IEventAggregator eventAggregator)
    {
        // Publishes Opener when this view model is created, so the draw screens start on the
        // opener until another screen is chosen.
        eventAggregator.GetEvent<DrawScreenSelectionEvent>()
            .Publish(new DrawScreenSelectionArgs
            {
                Type = DrawScreenType.Opener
            });
    }

    #endregion
}
