/*
 * Shows the officials of the segment picked in the competition tree, plus up to three custom
 * entries taken from the draw settings, adding the officials one at a time. Activation and a
 * saved-settings event reload the settings from the settings hub, and the reload calls Refresh
 * while the view is active. A tree selection also calls Refresh. Refresh allows one fill at a
 * time: a call during a running fill cancels it, and a completion callback starts a new fill once
 * the cancelled one has ended.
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
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using DradeZa.Flags;
using Prism;
using Prism.Events;
using Prism.Regions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelbeVex.Ui.Draw.Events;

namespace MelbeVex.Ui.Draw.ViewModels
{
	public class DrawScreenOfficialsViewModel : ViewModelBase, IActiveAware, INavigationAware
	{
		private readonly IHubProxy _competitionHub;

		private readonly IHubProxy _settingsHub;

		/// <summary>
		/// Function names from the comma-separated DisplayedOfficialFunctions setting. An official
		/// is shown only when its OfficialType text equals one of them exactly.
		/// </summary>
		private string[] _allowFunctions;

		private TaskAwaiter _awaiter;

		private string _backgroundImagePath;

		private CancellationTokenSource _cancellationTokenSource;

		/// <summary>
		/// The latest fill. IsTaskEmptyOrFinished reads it to decide whether Refresh starts a new
		/// fill or cancels this one.
		/// </summary>
		private Task _currentTask;

		private bool _isActive;

		private string _logoOnePath;

		private string _logoTwoPath;

		private CategoryDto _selectedCategory;

		private CompetitionDto _selectedCompetition;

		private SegmentDto _selectedSegment;

		private bool _showCustomOfficialsFirst;

		private bool _showIsuFlags;

		private bool _showLogoOne;

		private bool _showLogoTwo;

		/// <summary>
		/// Officials and custom entries merged in the order the settings ask for. It is cleared
		/// when a fill starts and filled only when a fill with a selected segment runs to the end.
		/// </summary>
		public ObservableCollection<SegmentOfficialDto> AllOfficials { get; set; }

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

		public ObservableCollection<SegmentOfficialDto> CustomOfficials { get; set; }

		public IFlagsProvider Flags { get; set; }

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

		public ObservableCollection<SegmentOfficialDto> Officials { get; set; }

		public CategoryDto SelectedCategory
		{
			get
			{
				return _selectedCategory;
			}
			set
			{
				_selectedCategory = value;
				RaisePropertyChanged();
			}
		}

		public CompetitionDto SelectedCompetition
		{
			get
			{
				return _selectedCompetition;
			}
			set
			{
				_selectedCompetition = value;
				RaisePropertyChanged();
			}
		}

		public SegmentDto SelectedSegment
		{
			get
			{
				return _selectedSegment;
			}
			set
			{
				_selectedSegment = value;
				RaisePropertyChanged();
			}
		}

		public bool ShowCustomOfficialsFirst
		{
			get
			{
				return _showCustomOfficialsFirst;
			}
			set
			{
				_showCustomOfficialsFirst = value;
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

		public DrawScreenOfficialsViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
		{
			_competitionHub = factory.GetCompetitionHub();
			_settingsHub = factory.GetSettingsHub();
			Officials = new ObservableCollection<SegmentOfficialDto>();
			CustomOfficials = new ObservableCollection<SegmentOfficialDto>();
			AllOfficials = new ObservableCollection<SegmentOfficialDto>();
			BindingOperations.EnableCollectionSynchronization(Officials, new object());
			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelection);
			// Sets only the backing fields. This raises no change notification and starts no
			// refresh, so the next Refresh is the first to use the new segment.
			eventAggregator.GetEvent<RedirectSelectedSegmentEvent>().Subscribe(delegate(SelectedCompetitionTreeItemChangedArgs args)
			{
				_selectedSegment = args.SelectedSegment;
				_selectedCategory = args.SelectedCategory;
				_selectedCompetition = args.SelectedCompetition;
			});
			eventAggregator.GetEvent<DrawSettingsSavedEvent>().Subscribe(delegate
			{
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
		/// Example: a fill is adding officials and the user picks another segment. This call
		/// cancels the token, and the fill task ends Canceled. The callback registered below then
		/// starts FillOfficialList again, which loads the new segment. When no fill is running, a
		/// new one is started directly.
		/// </summary>
		public void Refresh()
		{
			if (!IsActive)
			{
				return;
			}
			if (!IsTaskEmptyOrFinished())
			{
				_cancellationTokenSource?.Cancel();
			}
			else
			{
				_currentTask = FillOfficialList();
			}
			_awaiter = _currentTask.GetAwaiter();
			_awaiter.OnCompleted(delegate
			{
				if (_currentTask.IsCanceled)
				{
					_currentTask = FillOfficialList();
				}
			});
		}

		private void AddOfficial(SegmentOfficialDto segmentOfficial)
		{
			// Invoke runs synchronously on the UI thread, so the background loop waits until each
			// item is added before it pauses.
			Application.Current.Dispatcher?.Invoke(delegate
			{
				if (_showIsuFlags)
				{
					// Changes the NocCode of the passed DTO itself, before mapping, so the mapped
					// wrapper carries the ISU code.
					segmentOfficial.NocCode = "ISU";
				}
				OfficialWrapper item = Mapper.Map<OfficialWrapper>(segmentOfficial);
				Officials.Add(item);
			});
		}

		/// <summary>
		/// Turns one settings entry of the form function;name;flag code into a custom official. An
		/// entry that does not give exactly three non-empty parts is ignored. Example: "Referee;A.
		/// Name;ger" gives function Referee, name A. Name and Flags["GER"], or Flags["ISU"] when
		/// showIsuFlag is set.
		/// </summary>
		private void FillCustomOfficial(string officialEntry, bool showIsuFlag)
		{
			string[] parts = SplitData(officialEntry);
			if (parts.Length == 3)
			{
				CustomOfficials.Add(new OfficialWrapper
				{
					DisplayFunction = parts[0],
					DisplayName = parts[1],
					Flag = (showIsuFlag ? Flags["ISU"] : Flags[parts[2].ToUpper()])
				});
			}
		}

		/// <summary>
		/// Runs on a pool thread. It sorts by OfficialType and then by OfficialIndex, keeps only
		/// the allowed functions, and adds each one with an 80 ms pause. The token is checked
		/// before each item, so a cancel stops the loop at the next official and the task ends
		/// Canceled.
		/// </summary>
		private async Task FillList(IList<SegmentOfficialDto> officials, CancellationToken token)
		{
			await Task.Factory.StartNew(delegate
			{
				foreach (SegmentOfficialDto item in from official in officials
				orderby official.OfficialType, official.OfficialIndex
				where _allowFunctions.Contains(official.OfficialType.ToString())
				select official)
				{
					token.ThrowIfCancellationRequested();
					AddOfficial(item);
					Thread.Sleep(80);
				}
			}, token);
		}

		/// <summary>
		/// Both lists are cleared and a new token source is created before any await, so a
		/// restarted fill never reuses a cancelled token. With no segment selected, both lists stay
		/// empty.
		/// </summary>
		private async Task FillOfficialList()
		{
			AllOfficials.Clear();
			Officials.Clear();
			_cancellationTokenSource = new CancellationTokenSource();
			CancellationToken token = _cancellationTokenSource.Token;
			if (_selectedSegment != null)
			{
				GetSegmentOfficialsRequest request = new GetSegmentOfficialsRequest
				{
					SegmentId = _selectedSegment.Id
				};
				GetSegmentOfficialsResponse getSegmentOfficialsResponse = await _competitionHub.Invoke<GetSegmentOfficialsResponse>("GetSegmentOfficials", new object[]
				{
					request
				});
				// The continuation shares the token, so after a cancel it is cancelled too and the
				// await throws. This task then ends Canceled, which is the state Refresh's
				// callback checks for, and the merge below is skipped.
				await FillList(getSegmentOfficialsResponse.Officials, token).ContinueWith(delegate
				{
					_cancellationTokenSource?.Dispose();
				}, token);
				if (_showCustomOfficialsFirst)
				{
					AllOfficials.AddRange(CustomOfficials);
					AllOfficials.AddRange(Officials);
				}
				else
				{
					AllOfficials.AddRange(Officials);
					AllOfficials.AddRange(CustomOfficials);
				}
			}
		}

		private bool IsTaskEmptyOrFinished()
		{
			return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted || _currentTask.IsFaulted;
		}

		/// <summary>
		/// Custom entries are cleared and then rebuilt from the three data fields on each reload.
		/// Their ISU flag choice comes from the response itself, not from _showIsuFlags.
		/// </summary>
		private async void LoadSettings()
		{
			CustomOfficials.Clear();
			DrawSettingsRequest request = new DrawSettingsRequest();
			DrawSettingsResponse drawSettingsResponse = await _settingsHub.Invoke<DrawSettingsResponse>("GetDrawSettings", new object[]
			{
				request
			});
			_allowFunctions = drawSettingsResponse.DisplayedOfficialFunctions.Split(new string[1]
			{
				","
			}, StringSplitOptions.RemoveEmptyEntries);
			_showIsuFlags = drawSettingsResponse.ShowIsuFlags;
			ShowLogoOne = drawSettingsResponse.ShowLogoOne;
			ShowLogoTwo = drawSettingsResponse.ShowLogoTwo;
			LogoOnePath = drawSettingsResponse.DrawLogoOnePath;
			LogoTwoPath = drawSettingsResponse.DrawLogoTwoPath;
			BackgroundImagePath = drawSettingsResponse.DrawBackgroundPath;
			ShowCustomOfficialsFirst = drawSettingsResponse.ShowCustomOfficialsFirst;
			FillCustomOfficial(drawSettingsResponse.CustomOfficialData1, drawSettingsResponse.ShowIsuFlags);
			FillCustomOfficial(drawSettingsResponse.CustomOfficialData2, drawSettingsResponse.ShowIsuFlags);
			FillCustomOfficial(drawSettingsResponse.CustomOfficialData3, drawSettingsResponse.ShowIsuFlags);
			if (IsActive)
			{
				Refresh();
			}
		}

		private void OnTreeSelection(SelectedCompetitionTreeItemChangedArgs args)
		{
			SelectedCompetition = args.SelectedCompetition;
			SelectedCategory = args.SelectedCategory;
			SelectedSegment = args.SelectedSegment;
			// While the view is active, a tree selection refreshes at once. While inactive, the
			// list is rebuilt when activation reloads the settings.
			if (IsActive)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Empty parts are dropped, so "A;;B" gives only two parts.
		/// </summary>
		private static string[] SplitData(string data)
		{
			return data.Split(new string[1]
			{
				";"
			}, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
