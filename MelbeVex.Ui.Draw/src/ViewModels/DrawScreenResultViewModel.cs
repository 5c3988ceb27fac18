/*
 * Shows the cached draw start list as a grid of competitors for a free segment, adding them one at
 * a time on a background task. Start-list events either replace the cached entries or map changes
 * onto them in place. Tree selections set the segment, the category and the name of the category's
 * short segment. Activation, saved settings and redirected selections reload the display settings,
 * and the reload calls Refresh while the view is active. Refresh cancels a running fill and starts
 * a new one once the cancelled fill has ended.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using AutoMapper;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using Prism;
using Prism.Events;
using Prism.Regions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelbeVex.Ui.Draw.Events;

namespace MelbeVex.Ui.Draw.ViewModels
{
	public class DrawScreenResultViewModel : ViewModelBase, IActiveAware, INavigationAware
	{
		/// <summary>
		/// Created once in the constructor and never replaced. Only its Entries list is swapped or
		/// updated in place.
		/// </summary>
		private readonly DrawStartList _drawStartList;

		private readonly IHubProxy _settingsHub;

		private TaskAwaiter _awaiter;

		private string _backgroundImagePath;

		private CategoryDto _category;

		private int _columnCount;

		/// <summary>
		/// Replaced by each fill that starts, and cancelled by Refresh to stop the running fill.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

		private Task _currentTask;

		private bool _isActive;

		private string _logoOnePath;

		private string _logoTwoPath;

		private int _rowCount;

		private SegmentDto _segment;

		private string _shortSegmentShortName;

		private bool _showLogoOne;

		private bool _showLogoTwo;

		public string BackgroundImagePath
		{
			get
			{
				return _backgroundImagePath;
			}
			set
			{
				_backgroundImagePath = value;
				RaisePropertyChanged();
			}
		}

		public CategoryDto Category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
				RaisePropertyChanged();
			}
		}

		public int ColumnCount
		{
			get
			{
				return _columnCount;
			}
			set
			{
				_columnCount = value;
				RaisePropertyChanged();
			}
		}

		public ObservableCollection<CompetitorWrapper> Competitors { get; set; }

		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				_isActive = value;
				RaisePropertyChanged();
				if (value)
				{
					LoadSettings();
				}
			}
		}

		public string LogoOnePath
		{
			get
			{
				return _logoOnePath;
			}
			set
			{
				_logoOnePath = value;
				RaisePropertyChanged();
			}
		}

		public string LogoTwoPath
		{
			get
			{
				return _logoTwoPath;
			}
			set
			{
				_logoTwoPath = value;
				RaisePropertyChanged();
			}
		}

		public int RowCount
		{
			get
			{
				return _rowCount;
			}
			set
			{
				_rowCount = value;
				RaisePropertyChanged();
			}
		}

		public SegmentDto Segment
		{
			get
			{
				return _segment;
			}
			set
			{
				_segment = value;
				RaisePropertyChanged();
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

		public bool ShowLogoOne
		{
			get
			{
				return _showLogoOne;
			}
			set
			{
				_showLogoOne = value;
				RaisePropertyChanged();
			}
		}

		public bool ShowLogoTwo
		{
			get
			{
				return _showLogoTwo;
			}
			set
			{
				_showLogoTwo = value;
				RaisePropertyChanged();
			}
		}

		public event EventHandler IsActiveChanged;

		public DrawScreenResultViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
		{
			_settingsHub = factory.GetSettingsHub();
			Competitors = new ObservableCollection<CompetitorWrapper>();
			_drawStartList = new DrawStartList
			{
				Entries = new List<StartListCompetitorDto>()
			};
			// Lets WPF bindings read Competitors while it is changed from other threads, using its
			// own lock object.
			BindingOperations.EnableCollectionSynchronization(Competitors, new object());
			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelection);
			eventAggregator.GetEvent<DrawSettingsSavedEvent>().Subscribe(delegate
			{
				LoadSettings();
			});
			eventAggregator.GetEvent<DrawStartListEvent>().Subscribe(PublishDrawStartList);
			eventAggregator.GetEvent<DrawStartListChangeEvent>().Subscribe(PublishDrawStartListChanges);
			eventAggregator.GetEvent<RedirectSelectedSegmentEvent>().Subscribe(delegate(SelectedCompetitionTreeItemChangedArgs args)
			{
				// A redirected selection sets the segment and then reloads the settings, which
				// refreshes the grid while active. A plain tree selection only updates the
				// properties.
				OnTreeSelection(args);
				LoadSettings();
			});
		}

		bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext)
		{
			return true;
		}

		void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext)
		{
		}

		void INavigationAware.OnNavigatedTo(NavigationContext navigationContext)
		{
		}

		/// <summary>
		/// ColumnCount is reset to 0 on every call, including when there is no segment or the fill
		/// returns null. A fill that runs sets it again.
		/// </summary>
		public void Refresh()
		{
			ColumnCount = 0;
			if (_segment == null)
			{
				return;
			}
			// A running fill is only cancelled here. The callback below starts the next fill once
			// the cancelled one ends Canceled.
			if (!IsTaskEmptyOrFinished())
			{
				_cancellationTokenSource?.Cancel();
			}
			else
			{
				_currentTask = FillList();
				if (_currentTask == null)
				{
					return;
				}
			}
			// FillList returns null for a non-long-program segment, in which case nothing is
			// awaited.
			_awaiter = _currentTask.GetAwaiter();
			_awaiter.OnCompleted(delegate
			{
				if (_currentTask.IsCanceled)
				{
					_currentTask = FillList();
				}
			});
		}

		private void AddCompetitor(SetStartListCompetitorDto competitor)
		{
			// Invoke blocks the fill loop until the UI thread has added the item. Nothing is added
			// when there is no dispatcher.
			Application.Current.Dispatcher?.Invoke(delegate
			{
				Competitors.Add(Mapper.Map<CompetitorWrapper>(competitor));
			});
		}

		/// <summary>
		/// Clears the grid even for a segment that is not Free. For a Free segment it starts a pool
		/// task that sets the layout from the entry count. The task then adds each entry with a 50
		/// ms pause and checks the token before each one.
		/// </summary>
		private Task FillList()
		{
			Competitors.Clear();
			if (_segment.SegmentType != SegmentTypeDto.Free)
			{
				return null;
			}
			_cancellationTokenSource = new CancellationTokenSource();
			CancellationToken token = _cancellationTokenSource.Token;
			// The stored and returned task is the continuation. It shares the token, so a cancel
			// makes it end Canceled, which is the state Refresh's callback checks for.
			_currentTask = Task.Run(delegate
			{
				SetColumnsAndRows(_drawStartList.Entries.Count);
				foreach (StartListCompetitorDto entry in _drawStartList.Entries)
				{
					token.ThrowIfCancellationRequested();
					AddCompetitor(entry);
					Thread.Sleep(50);
				}
			}, token).ContinueWith(delegate
			{
				_cancellationTokenSource?.Dispose();
			}, token);
			return _currentTask;
		}

		private bool IsTaskEmptyOrFinished()
		{
			return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted || _currentTask.IsFaulted;
		}

		/// <summary>
		/// Only display settings are read here. Refresh runs afterwards while the view is active,
		/// so a settings save or an activation also rebuilds the grid.
		/// </summary>
		private async Task LoadSettings()
		{
			DrawSettingsRequest request = new DrawSettingsRequest();
			DrawSettingsResponse drawSettingsResponse = await _settingsHub.Invoke<DrawSettingsResponse>("GetDrawSettings", new object[]
			{
				request
			});
			BackgroundImagePath = drawSettingsResponse.DrawBackgroundPath;
			LogoOnePath = drawSettingsResponse.DrawLogoOnePath;
			LogoTwoPath = drawSettingsResponse.DrawLogoTwoPath;
			ShowLogoOne = drawSettingsResponse.ShowLogoOne;
			ShowLogoTwo = drawSettingsResponse.ShowLogoTwo;
			if (IsActive)
			{
				Refresh();
			}
		}

		private void OnTreeSelection(SelectedCompetitionTreeItemChangedArgs args)
		{
			Segment = args.SelectedSegment;
			Category = args.SelectedCategory;
			// Null when there is no category or when the category has no short segment.
			ShortSegmentShortName = args.SelectedCategory?.Segments.FirstOrDefault((SegmentDto s) => s.SegmentType == SegmentTypeDto.Short)?.Name;
		}

		private void PublishDrawStartList(DrawStartList args)
		{
			// Replaces Entries with new objects mapped from the published entries. The grid shows
			// them on the next Refresh.
			_drawStartList.Entries = new List<StartListCompetitorDto>(from x in args.Entries
			select Mapper.Map<StartListCompetitorDto>(x));
		}

		/// <summary>
		/// Maps change i of StartOrder onto Entries[i] in place, so StartOrder must not be longer
		/// than Entries. This method does not refresh the grid itself.
		/// </summary>
		private void PublishDrawStartListChanges(DrawStartListChanges args)
		{
			if (_drawStartList == null)
			{
				return;
			}
			for (int i = 0; i < args.StartOrder.Count; i++)
			{
				SetStartListCompetitorDto setStartListCompetitorDto = args.StartOrder[i];
				StartListCompetitorDto destination = _drawStartList.Entries[i];
				Mapper.Map(setStartListCompetitorDto, destination);
			}
		}

		/// <summary>
		/// Up to 28 entries use two columns of 14 rows, and more use three columns with at least 14
		/// rows. Example: 29 entries give 3 columns and max(ceil(29/3) = 10, 14) = 14 rows, while
		/// 45 entries give 3 columns and 15 rows. Runs on the fill's pool thread.
		/// </summary>
		private void SetColumnsAndRows(int totalCount)
		{
			ColumnCount = ((totalCount <= 28) ? 2 : 3);
			RowCount = ((ColumnCount == 2) ? 14 : Math.Max((int)Math.Ceiling(totalCount / 3.0), 14));
		}
	}
}
