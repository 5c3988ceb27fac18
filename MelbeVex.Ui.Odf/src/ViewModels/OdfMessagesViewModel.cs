/*
 * Shows a paged, type-filtered list of message headers fetched from the hub, plus the full text of
 * the selected one, and lets the user copy or resend that text. Paging, filter, refresh and
 * navigation paths end in GetMessages, which turns the 1-based PageIndex into the hub's 0-based
 * index, stores the counts and page total, replaces Messages on the UI dispatcher and then raises
 * Range. Selecting a header starts a separate lookup whose result fills SelectedMessage and the id
 * used by CommandSend. Other view models can force a reload by publishing
 * RefreshOdfMessageListEvent.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfMessagesViewModel : BindableBase, INavigationAware
    {
        #region Private Fields

        private readonly IHubProxy _odfHub;
        /// <summary>
        /// Number of headers on the page last loaded; Range uses it to tell a full page from a
        /// last, shorter one.
        /// </summary>
        private int _currentMessageCount;
        private int _maxPages;
        private OdfMessageHeader _selectedItem;
        private string _selectedMessage;
        /// <summary>
        /// Id of the message whose text is in SelectedMessage; it is written only together with
        /// that text, so a send pairs them.
        /// </summary>
        private int _selectedMessageId;
        private int _totalMessageCount;
        /// <summary>
        /// 1-based page number as shown to the user; GetMessages sends it minus one.
        /// </summary>
        private int _pageIndex = 1;
        private int _pageSize = 25;
        private string _typeFilter = String.Empty;

        #endregion

        #region Commands

        public ICommand CommandClearFilter { get; private set; }
        public ICommand CommandCopyToClipboard { get; private set; }
        public ICommand CommandRefresh { get; private set; }
        public ICommand CommandSend { get; private set; }
        public ICommand FirstPage { get; private set; }
        public ICommand LastPage { get; private set; }
        public ICommand NextPage { get; private set; }
        public ICommand PreviousPage { get; private set; }

        #endregion

        #region Public Properties

        public IConfigurationWrapper ConfigurationWrapper { get; set; }

        public int CurrentMessageCount
        {
            get => _currentMessageCount;

            set
            {
                _currentMessageCount = value;
                RaisePropertyChanged(nameof(CurrentMessageCount));
            }
        }

        public IEventAggregator EventAggregator { get; set; }

        public int MaxPages
        {
            get => _maxPages;

            set
            {
                _maxPages = value;
                RaisePropertyChanged(nameof(MaxPages));
            }
        }

        public ObservableCollection<OdfMessageHeader> Messages { get; set; }

        public int PageIndex
        {
            get => _pageIndex;

            set
            {
                _pageIndex = value;
                RaisePropertyChanged(nameof(PageIndex));
            }
        }

        public int PageSize
        {
            get => _pageSize;

            set
            {
                _pageSize = value;
                RaisePropertyChanged(nameof(PageSize));

                // Keeps the page inside the new size: with 60 messages, page 3 and size changed to
                // 50, 100 + 10 > 60, so the page becomes (60 - 1) / 50 + 1 = 2.
                if ((PageIndex - 1) * PageSize + Messages.Count > TotalMessageCount)
                {
                    // Integer division rounds toward zero, so with no messages (0 - 1) / PageSize
                    // is 0 and the page falls back to 1.
                    PageIndex = (TotalMessageCount - 1) / PageSize + 1;
                }

                GetMessages();
            }
        }

        /// <summary>
        /// Computed on each read with no backing field, so bindings see a new value only after
        /// GetMessages raises PropertyChanged for it. Page 2 of size 25 holding 10 messages gives
        /// 26 - 35; a full page 2 gives 26 - 50.
        /// </summary>
        public string Range
        {
            get
            {
                var from = (PageIndex - 1) * PageSize + 1;
                var to = CurrentMessageCount == PageSize ? PageSize * PageIndex : (PageIndex - 1) * PageSize + CurrentMessageCount;
                return $"{from} - {to}";
            }
        }

        public IRegionManager RegionManager { get; set; }

        public OdfMessageHeader SelectedItem
        {
            get => _selectedItem;

            set
            {
                // The field is set first so HandleSelectionChanged reads the new item; the lookup
                // runs even when the same item is set again.
                SetProperty(ref _selectedItem, value);
                HandleSelectionChanged();
            }
        }

        public string SelectedMessage
        {
            get => _selectedMessage;

            set
            {
                _selectedMessage = value;
                RaisePropertyChanged(nameof(SelectedMessage));
            }
        }

        public int TotalMessageCount
        {
            get => _totalMessageCount;

            set
            {
                _totalMessageCount = value;
                RaisePropertyChanged(nameof(TotalMessageCount));
            }
        }

        public string TypeFilter
        {
            get => _typeFilter;

            set
            {
                _typeFilter = value;
                RaisePropertyChanged(nameof(TypeFilter));
                // Back to page 1 because the filtered result may have fewer pages than the current
                // index.
                PageIndex = 1;
                GetMessages();
            }
        }

        #endregion

        #region Constructor

        public OdfMessagesViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            // Reloads the current page whenever the event is published; the payload is ignored.
            eventAggregator.GetEvent<RefreshOdfMessageListEvent>().Subscribe(_ =>
            {
                GetMessages();
            });

            _odfHub = factory.GetOdfHub();
            Messages = new ObservableCollection<OdfMessageHeader>();

            CreateCommands();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returning true lets navigation reuse this instance, so its page, size and filter values
        /// are kept.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // clean used controls
            NavigationHelper.RemoveCompetitionTree(RegionManager);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        /// <summary>
        /// RegionManager is not set by the constructor, so it must be assigned before navigation
        /// reaches this method.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // request additional content into views
            RegionManager.RequestNavigate("GlobalActionsRegion", "OdfGlobalActionsView");

            // add competition tree
            NavigationHelper.AddCompetitionTree(RegionManager);

            // load the actual messages
            GetMessages();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The await in GetMessages may resume off the UI thread, so the swap of the bound
        /// collection is queued on the dispatcher; with no Application or Dispatcher nothing is
        /// added. Clear then AddRange replaces the previous page instead of appending to it.
        /// </summary>
        private void AddMessagesToCollection(System.Collections.Generic.IList<OdfMessageHeader> messages)
        {
            Application.Current?.Dispatcher?.BeginInvoke(new Action<System.Collections.Generic.IList<OdfMessageHeader>>(x =>
            {
                Messages.Clear();
                Messages.AddRange(x);
            }), messages);
        }

        private bool CanExecuteCopyToClipboard()
        {
            return !string.IsNullOrEmpty(SelectedMessage);
        }

        private void CreateCommands()
        {
            CommandCopyToClipboard = new DelegateCommand(OnCopyToClipboard,
                    CanExecuteCopyToClipboard).ObservesProperty(() => SelectedMessage);

            CommandClearFilter = new DelegateCommand(() =>
            {
                TypeFilter = string.Empty;
            });

            CommandRefresh = new DelegateCommand(GetMessages);

            // Enabled only while a header is selected; the text sent is whatever the lookup for
            // that header stored.
            CommandSend = new DelegateCommand(SendOdfMessage,
                    () => SelectedItem != null)
                .ObservesProperty(() => SelectedItem);

            // First and Previous are disabled on page 1; Next and Last also observe MaxPages
            // because each load can change the page total.
            FirstPage = new DelegateCommand(OnFirstPage, () => PageIndex > 1).ObservesProperty(() => PageIndex);
            PreviousPage = new DelegateCommand(OnPreviousPage, () => PageIndex > 1).ObservesProperty(() => PageIndex);
            NextPage = new DelegateCommand(OnNextPage, () => PageIndex < MaxPages).ObservesProperty(() => PageIndex).ObservesProperty(() => MaxPages);
            LastPage = new DelegateCommand(OnLastPage, () => PageIndex < MaxPages).ObservesProperty(() => PageIndex).ObservesProperty(() => MaxPages);

        }

        /// <summary>
        /// Async void: callers do not wait, so several loads can be in flight and each one's result
        /// is applied when it returns.
        /// </summary>
        private async void GetMessages()
        {
            var request = new GetOdfMessageRequest
            {
                Selection = GetOdfMessageRequest.OdfSelection.MessageHeader,
                PageIndex = PageIndex - 1,
                PageSize = PageSize,
                TypeFilter = TypeFilter
            };

            var response = await _odfHub.Invoke<GetOdfMessageResponse>("GetOdfMessages", request);

            // These three values drive the Range text and the can-execute checks of NextPage and
            // LastPage.
            TotalMessageCount = response.MessageCount;
            CurrentMessageCount = response.Messages.Count;
            MaxPages = response.PageCount;
            AddMessagesToCollection(response.Messages);

            // refresh range
            RaisePropertyChanged(nameof(Range));
        }

        /// <summary>
        /// Started from the SelectedItem setter; a null selection clears the text at once without a
        /// hub call.
        /// </summary>
        private async void HandleSelectionChanged()
        {
            if (SelectedItem == null)
            {
                SelectedMessage = null;
                return;
            }

            var item = SelectedItem;
            var response = await _odfHub.Invoke<OdfResponse>("GetOdfMessage", new GetSingleOdfMessageRequest { OdfMessageId = item.Id });
            // If another header was selected while the request was pending, this older answer is
            // dropped so it cannot overwrite the newer selection's text.
            if (item != SelectedItem)
            {
                return;
            }

            // Id and text are stored together here so CommandSend sends a matching pair.
            _selectedMessageId = item.Id;
            SelectedMessage = response.OdfMessage;
        }

        private void OnCopyToClipboard()
        {
            // Only reachable through CommandCopyToClipboard, whose can-execute check requires
            // SelectedMessage to be non-empty.
            Clipboard.SetText(SelectedMessage);
        }

        private void OnFirstPage()
        {
            PageIndex = 1;
            GetMessages();
        }

        private void OnLastPage()
        {
            PageIndex = MaxPages;
            GetMessages();
        }

        private void OnNextPage()
        {
            // NextPage's can-execute check keeps the result within MaxPages.
            PageIndex = PageIndex + 1;
            GetMessages();
        }

        private void OnPreviousPage()
        {
            PageIndex = PageIndex - 1;
            GetMessages();
        }

        /// <summary>
        /// Sends the stored text and id, not the selected header; after the selection is cleared
        /// they keep their last values, but CommandSend is then disabled.
        /// </summary>
        private async void SendOdfMessage()
        {
            var request = new SendOdfMessageRequest { MessageContent = _selectedMessage, MessageId = _selectedMessageId };
            await _odfHub.Invoke("SendOdfMessage", request);
        }

        #endregion
    }
}
