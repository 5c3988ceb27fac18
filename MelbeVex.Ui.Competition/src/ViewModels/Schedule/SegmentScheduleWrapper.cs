/*
 * Edits one segment's schedule as a subclass of SegmentScheduleDto. Initialize copies a dto into
 * this object with AutoMapper, keeps the dto as Item, and fills the observable IceResurfacings and
 * WarmupGroups from Item's lists. After that, single-item adds and removes in those collections
 * are copied into Item's lists. Property changes keep start and end times consistent and publish
 * EnableEditMode and EditStatusChangedEvent with true. _suppressNotification is set during
 * Initialize so that loading neither copies items back nor signals an edit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.TimeSchedule;

namespace MelbeVex.Ui.Competition.ViewModels.Schedule
{
    /// <summary>
    /// DevExpress builds a runtime subclass that implements INotifyPropertyChanged for virtual
    /// properties, which is why the constructor casts this to INotifyPropertyChanged. The cast is
    /// null when the class is created with a plain new.
    /// </summary>
    [POCOViewModel]
    public class SegmentScheduleWrapper : SegmentScheduleDto
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set only while Initialize runs; it blocks the collection mirroring and the
        /// property-change handler.
        /// </summary>
        private bool _suppressNotification;

        public virtual string Name
        {
            // With NameWithTeam "Team - A - B" and SegmentName "C", this gives "Edit Schedule for
            // Team - A - B - C".
            get { return "Edit Schedule for " + NameWithTeam + " - " + SegmentName; }
        }

        public ICommand CommandAddIceResurfacing { get; private set; }

        public ICommand CommandAddWarmupGroup { get; private set; }

        public ICommand CommandRemoveIceResurfacing { get; private set; }

        public ICommand CommandRemoveWarmupGroup { get; private set; }

        public virtual string NameWithTeam
        {
            get
            {
                return !IsTeamCompetition
                    ? CategoryLevel.Description() + " - " + CategoryName
                    : "Team - " + CategoryLevel.Description() + " - " + CategoryName;
            }
        }

        public virtual string ParticipantsInWarmupGroup
        {
            get
            {
                // Null WarmupGroups counts as 0. Groups with counts 6 and 5 give "(11)", and a
                // total of 0 or less gives an empty string.
                int grandTotal = WarmupGroups?.Sum(warmupGroup => warmupGroup.GroupCount) ?? 0;

                return grandTotal > 0
                    ? "(" + grandTotal.ToString(CultureInfo.InvariantCulture) + ")"
                    : string.Empty;
            }
        }

        public SegmentScheduleDto Item { get; private set; }

        public SegmentScheduleWrapper(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            var iceResurfacings = new ObservableCollection<IceResurfacingDto>();

            IceResurfacings = iceResurfacings;

            iceResurfacings.CollectionChanged += (sender, args) =>
            {
                if (_suppressNotification == false)
                {
                    // Only NewItems[0] is copied, which matches the one-item Add calls made in
                    // this class. Reset events from Clear are not copied.
                    if (Item != null && args.Action == NotifyCollectionChangedAction.Add && args.NewItems != null)
                    {
                        Item.IceResurfacings.Add((IceResurfacingDto)args.NewItems[0]);
                    }
                }

                if (_suppressNotification == false)
                {
                    if (Item != null && args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
                    {
                        Item.IceResurfacings.Remove((IceResurfacingDto)args.OldItems[0]);
                    }
                }
            };

            var warmupGroups = new ObservableCollection<WarmupGroupDto>();

            WarmupGroups = warmupGroups;

            warmupGroups.CollectionChanged += (sender, args) =>
            {
                if (_suppressNotification == false)
                {
                    if (Item != null && args.Action == NotifyCollectionChangedAction.Add && args.NewItems != null)
                    {
                        Item.WarmupGroups.Add((WarmupGroupDto)args.NewItems[0]);
                    }
                }

                if (_suppressNotification == false)
                {
                    if (Item != null && args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
                    {
                        Item.WarmupGroups.Remove((WarmupGroupDto)args.OldItems[0]);
                    }
                }
            };

            CreateCommands();

            INotifyPropertyChanged inpc = this as INotifyPropertyChanged;

            if (inpc != null)
                inpc.PropertyChanged += (object d, PropertyChangedEventArgs e) =>
                 {
                     if (_suppressNotification)
                         return;

                     // Item changes are ignored so that they are not treated as user edits.
                     if (string.Equals(e.PropertyName, "Item", StringComparison.Ordinal))
                         return;

                     // When the sync below assigns EndTime, this handler runs again for EndTime.
                     // SyncStartWhenFixEndTime then returns early because IsStartTimeFixed is
                     // true, so there is no loop.
                     if (string.Equals(e.PropertyName, "StartTime", StringComparison.Ordinal))
                     {
                         SyncEndWhenFixBeginTime();
                     }
                     else if (string.Equals(e.PropertyName, "EndTime", StringComparison.Ordinal))
                     {
                         SyncStartWhenFixEndTime();
                     }

                     // Runs for every other property change, including the follow-up change caused
                     // by a sync.
                     NotifyDirtyChange();
                 };
        }

        public void Initialize(SegmentScheduleDto segmentScheduleDto)
        {
            // A null dto leaves the current state and Item unchanged.
            if (segmentScheduleDto == null)
                return;

            _suppressNotification = true;

            // The mapping and the later adds raise events that would otherwise mark the schedule
            // dirty and add the loaded items to Item a second time.
            Mapper.Map(segmentScheduleDto, this);

            Item = segmentScheduleDto;

            // Empty lists are created so the mirroring handlers can add to Item's lists without a
            // null check.
            if (Item.WarmupGroups == null)
            {
                Item.WarmupGroups = new List<WarmupGroupDto>();
            }
            if (Item.IceResurfacings == null)
            {
                Item.IceResurfacings = new List<IceResurfacingDto>();
            }

            IceResurfacings.Clear();
            foreach (var iceResurfacing in Item.IceResurfacings)
            {
                IceResurfacings.Add(iceResurfacing);
            }

            WarmupGroups.Clear();
            foreach (var warmupGroup in Item.WarmupGroups)
            {
                WarmupGroups.Add(warmupGroup);
            }

            // Runs while suppression is still on, so the handler returns early for these
            // notifications.
            this.RaisePropertiesChanged();

            _suppressNotification = false;
        }

        private void AddIceResurfacing()
        {
            IceResurfacings.Add(new IceResurfacingDto());
            // The Add is mirrored into Item by the CollectionChanged handler; the dirty signal is
            // sent explicitly because no property change fires.
            NotifyDirtyChange();
        }

        private void AddWarmupGroup()
        {
            WarmupGroups.Add(new WarmupGroupDto());
            NotifyDirtyChange();
        }

        private void CreateCommands()
        {
            // Adding is possible only after Initialize has set Item; removing needs at least one
            // entry.
            CommandAddWarmupGroup = new AutoCanExecuteCommand(AddWarmupGroup, () => Item != null);

            CommandRemoveWarmupGroup =
                new AutoCanExecuteCommand(RemoveWarmupGroup, () => WarmupGroups != null && WarmupGroups.Count > 0);

            CommandAddIceResurfacing = new AutoCanExecuteCommand(AddIceResurfacing, () => Item != null);

            CommandRemoveIceResurfacing =
                new AutoCanExecuteCommand(RemoveIceResurfacing, () => IceResurfacings != null && IceResurfacings.Count > 0);
        }

        private void NotifyDirtyChange()
        {
            // EnableEditMode true is the event ScheduleGlobalActionsViewModel listens to, so it
            // enables Save and Cancel there.
            _eventAggregator.GetEvent<EnableEditMode>().Publish(true);
            _eventAggregator.GetEvent<EditStatusChangedEvent>().Publish(true);
        }

        private void RemoveIceResurfacing()
        {
            // Last() throws on an empty collection; the command's can-execute check (Count > 0)
            // keeps that from happening through the UI.
            IceResurfacings.Remove(IceResurfacings.Last());
            NotifyDirtyChange();
        }

        private void RemoveWarmupGroup()
        {
            WarmupGroups.Remove(WarmupGroups.Last());
            NotifyDirtyChange();
        }

        private void SyncEndWhenFixBeginTime()
        {
            // With a fixed start of 10:00, an EndTime of 9:30 or none becomes 10:00, while an
            // EndTime of 11:00 is kept.
            if (IsStartTimeFixed == false || StartTime.HasValue == false)
            {
                return;
            }

            DateTime newStartTime = StartTime.Value;

            if (EndTime.HasValue == false || EndTime.Value < newStartTime)
            {
                EndTime = newStartTime;
            }
        }

        private void SyncStartWhenFixEndTime()
        {
            // Applies only when the start is not fixed. With StartTime 10:00 and a new EndTime of
            // 9:00, StartTime becomes 9:00; a missing StartTime also takes the end value.
            if (IsStartTimeFixed || EndTime.HasValue == false)
            {
                return;
            }

            DateTime newEndTime = EndTime.Value;

            if (StartTime.HasValue == false || StartTime.Value > newEndTime)
            {
                StartTime = newEndTime;
            }
        }
    }
}
