using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary>
/// Draw configuration global actions view model
/// </summary>
public class DrawConfigurationGlobalActionsViewModel : BindableBase, INavigationAware
{
    #region Constructor

    /// <summary>
    /// Draw configuration global actions view model
    /// </summary>
    public DrawConfigurationGlobalActionsViewModel()
    {
        // Both commands are enabled only while edit mode is on, which is set through the
        // EnableEditMode event.
        Save = new AutoCanExecuteCommand(HandleSave, () => _isEditMode);
        Cancel = new AutoCanExecuteCommand(HandleCancel, () => _isEditMode);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Cancel
    /// </summary>
    public AutoCanExecuteCommand Cancel { get; }

    /// <summary>
    /// Event aggregator
    /// </summary>
    public IEventAggregator EventAggregator { get; set; }

    /// <summary>
    /// Save
    /// </summary>
    public AutoCanExecuteCommand Save { get; }

    #endregion

    #region Public methods

    /// <summary>
    /// Is navigation target
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext) => true;

    /// <summary>
    /// On leaving the view
    /// </summary>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Unsubscribing when leaving stops a view model that is no longer shown from following
        // edit mode.
        EventAggregator.GetEvent<EnableEditMode>().Unsubscribe(HandleEditMode);
    }

    /// <summary>
    /// When the view opens
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Edit mode is tracked only from the moment of navigation, so edit mode enabled before
        // this still leaves Save and Cancel disabled until the next event.
        EventAggregator.GetEvent<EnableEditMode>().Subscribe(HandleEditMode);
    }

    #endregion

    #region Private methods

    private void HandleCancel()
    {
        // Save and Cancel only publish an action; the settings page subscribed to
        // GlobalActionsSettings carries it out.
        EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Cancel);
    }

    private void HandleEditMode(bool isEditMode)
    {
        _isEditMode = isEditMode;
    }

    private void HandleSave()
    {
        EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Save);
    }

    #endregion

    #region Private fields

    private bool _isEditMode;

    #endregion
}
