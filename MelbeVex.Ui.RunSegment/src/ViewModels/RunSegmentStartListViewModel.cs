/*
 * Shows the running segment's start list, keeping it in step with live server pushes and sending
 * the user's selections and competitor status changes back through the run-segment hub. Start-list
 * pushes replace the whole list. Current-skater pushes and user clicks both set
 * SelectedStartListItem. Segment-status pushes enable the list only while no segment status is
 * set. Picking a category in the competition tree empties the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels {
  public class RunSegmentStartListViewModel : ViewModelBase {
    /// <summary>
    /// Obtained once from the factory; used for the SelectStartListItem and SetIrmRunSegment calls.
    /// </summary>
    private readonly IHubProxy _runSegmentHub;

    private bool _isStartListEnabled = true;

    private StartListItem _selectedStartListItem;

    private IList<StartListItem> _startList;

    public RunSegmentStartListViewModel(IServiceFactory factory, IEventAggregator eventAggregator, ILiveHandler liveHandler) {
      _runSegmentHub = factory.GetRunSegmentHub();
      // Starts as an ObservableCollection, but every pushed update replaces it with a plain List,
      // so emptying it also replaces it, with an empty list.
      _startList = new System.Collections.ObjectModel.ObservableCollection<StartListItem>();

      eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);

      // The string names are the pushed hub messages; each one is routed to the matching handler.
      liveHandler.On<StartListChanges>("PublishStartListChanges", PublishStartListChanges);
      liveHandler.On<CurrentSkaterChanges>("PublishCurrentSkaterChanges", CurrentSkaterChanged);
      liveHandler.On<SegmentStatus>("SegmentStatus", SegmentStatusChanges);

      // Each command passes the clicked competitor and a fixed status to OnSetDsqStatus; the Dsq
      // and Dqb commands both send CompetitorStatus.Disqualified.
      CmdSetStatusDsq = new Prism.Commands.DelegateCommand<CompetitorItem>(
        competitor => OnSetDsqStatus(competitor, CompetitorStatus.Disqualified));

      CmdSetStatusDqb = new Prism.Commands.DelegateCommand<CompetitorItem>(
        competitor => OnSetDsqStatus(competitor, CompetitorStatus.Disqualified));

      CmdSetStatusActive = new Prism.Commands.DelegateCommand<CompetitorItem>(
        competitor => OnSetDsqStatus(competitor, CompetitorStatus.Active));

      CmdSetStatusWithDrawn = new Prism.Commands.DelegateCommand<CompetitorItem>(
        competitor => OnSetDsqStatus(competitor, CompetitorStatus.WithDrawn));
    }

    public ICommand CmdSetStatusActive { get; }

    public ICommand CmdSetStatusDqb { get; }

    public ICommand CmdSetStatusDsq { get; }

    public ICommand CmdSetStatusWithDrawn { get; }

    public bool IsStartListEnabled {
      get => _isStartListEnabled;
      set {
        _isStartListEnabled = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Expression-bodied, so every read of this property builds a new command.
    /// </summary>
    public DelegateCommand<StartListItem> SelectedCompetitorChanged =>
      new DelegateCommand<StartListItem>(HandleSelectedCompetitorChanged);

    public StartListItem SelectedStartListItem {
      get => _selectedStartListItem;
      set {
        _selectedStartListItem = value;
        RaisePropertyChanged();
      }
    }

    public IList<StartListItem> StartList {
      get => _startList;
      private set {
        _startList = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Dispatcher.Invoke runs the update synchronously on the UI thread, because replacing
    /// StartList raises PropertyChanged for a bound list.
    /// </summary>
    public void PublishStartListChanges(StartListChanges response) {
      Application.Current.Dispatcher.Invoke(() => { UpdateStartList(response); });
    }

    public void UpdateStartList(StartListChanges response) {
      // Copies the received items into a new list; bindings refresh because the StartList
      // reference changes, not because the list is observable.
      StartList = new List<StartListItem>(response.StartList);
    }

    private void CurrentSkaterChanged(CurrentSkaterChanges response) {
      // Matches on OrderId; if nothing matches, the result is null and the selection is cleared.
      var currentStartListItem = StartList.FirstOrDefault(s => s.OrderId.Equals(response.SelectedOrderId));
      SelectedStartListItem = currentStartListItem;
    }

    /// <summary>
    /// Sends the selection to the server with a type chosen by item class: a WarmupGroupItem gives
    /// WarmupGroup, an IceResurfacingItem gives IceResurfacing, and anything else gives Competitor,
    /// with CompetitorId set only for a CompetitorItem.
    /// </summary>
    private void HandleSelectedCompetitorChanged(StartListItem item) {
      if (item == null) {
        return;
      }

      SelectedStartListItem = item;

      var selectedItemRequest = new SelectStartListItemRequest { OrderId = SelectedStartListItem.OrderId };

      switch (SelectedStartListItem) {
        case WarmupGroupItem _:
          selectedItemRequest.SelectionType = StartListSelectionTypes.WarmupGroup;

          break;
        case IceResurfacingItem _:
          selectedItemRequest.SelectionType = StartListSelectionTypes.IceResurfacing;

          break;
        default:
          if (SelectedStartListItem is CompetitorItem competitorItem) {
            selectedItemRequest.CompetitorId = competitorItem.CompetitorId;
          }

          selectedItemRequest.SelectionType = StartListSelectionTypes.Competitor;

          break;
      }

      // The returned task is not awaited, so the selection request runs without waiting for the
      // response.
      _runSegmentHub.Invoke<Response>("SelectStartListItem", selectedItemRequest);
    }

    private async void OnSetDsqStatus(CompetitorItem item, CompetitorStatus status) {
      // Status changes only go out for the item that is currently selected; commands on any other
      // row do nothing.
      if (!item.Equals(_selectedStartListItem)) {
        return;
      }

      await _runSegmentHub.Invoke("SetIrmRunSegment",
        new SetDsqFlagRequest {
          CompetitorResultId = item.CompetitorId,
          OrderId = item.OrderId,
          Status = status
        });
    }

    private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args) {
      // Only a category selection clears the list; other tree selections keep it.
      if (args.SelectedType == TreeViewSelectionTypes.Category) {
        StartList = new List<StartListItem>();
      }
    }

    private void SegmentStatusChanges(SegmentStatus status) {
      // Any status other than NotSet disables the start list.
      IsStartListEnabled = status.Status == RunSegmentStatus.NotSet;
    }
  }
}
