/*
 * Editable view model for one connection setting, filled from a SettingDto by AutoMapper at
 * construction. It listens to its own PropertyChanged when the runtime instance implements
 * INotifyPropertyChanged. Changing one of the four boolean flags raises UseConnectionEvent, and
 * any other change except ConnectionState publishes EnableEditMode. The delete command raises
 * RemoveMeEvent so the owner can drop the item. Owners should call UnregisterNotifyHandling before
 * discarding it.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm.DataAnnotations;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Hovtp.Models;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Castle.Core;

namespace MelbeVex.Ui.Hovtp.ViewModels
{
    [POCOViewModel]
    public class CurrentSettingViewModel : ICurrentSettingViewModel
    {
        private readonly INotifyPropertyChanged _changeHandler;

        public CurrentSettingViewModel(SettingDto saveSettingDto)
        {
            // Mapping runs before the handler is attached, so filling properties from the DTO
            // raises no events and does not touch EventAggregator, which is not yet set at this
            // point.
            Mapper.Map(saveSettingDto, this);
            // If the instance does not implement INotifyPropertyChanged, this is null and change
            // handling is skipped.
            _changeHandler = this as INotifyPropertyChanged;

            RegisterNotifyHandling();

            DeleteCommand = new DelegateCommand(OnDeleteConnection, () => true);
        }

        public virtual string ConnectionName { get; set; }

        /// <summary>
        /// Keeps "HOVTP" unless the DTO mapping writes another value over it.
        /// </summary>
        public virtual string EndPointExtension { get; set; } = "HOVTP";

        public virtual ConnectionState ConnectionState { get; set; }

        /// <summary>
        /// DoNotWire keeps Windsor from injecting over the command built in the constructor.
        /// </summary>
        [DoNotWire]
        public ICommand DeleteCommand { get; set; }

        /// <summary>
        /// This must be set before any change outside the flags and ConnectionState, or the handler
        /// throws.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        public Guid Id { get; set; }

        public virtual string IpAddress { get; set; }

        public IPermissionProvider PermissionProvider { get; set; }

        public virtual string Port { get; set; }

        public virtual bool UseConnection { get; set; }

        public virtual bool UseExtendedOdf { get; set; }

        public virtual bool ClockDisabled { get; set; }

        public virtual bool UseSecureConnectionHttps { get; set; }

        public void RegisterNotifyHandling()
        {
            if (_changeHandler != null)
            {
                _changeHandler.PropertyChanged += ChangedOnPropertyChanged;
            }
        }

        public event Action<ICurrentSettingViewModel> RemoveMeEvent;

        public void UnregisterNotifyHandling()
        {
            if (_changeHandler != null)
            {
                _changeHandler.PropertyChanged -= ChangedOnPropertyChanged;
            }
        }

        public event Action<ICurrentSettingViewModel> UseConnectionEvent;

        private void ChangedOnPropertyChanged(object o, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Flag toggles go only to UseConnectionEvent and return early, so they never turn on
            // edit mode.
            if (propertyChangedEventArgs.PropertyName.Equals("UseConnection") || propertyChangedEventArgs.PropertyName.Equals("UseExtendedOdf")
                || propertyChangedEventArgs.PropertyName.Equals("ClockDisabled") || propertyChangedEventArgs.PropertyName.Equals("UseSecureConnectionHttps"))
            {
                UseConnectionEvent?.Invoke(this);
                return;
            }

            // ConnectionState is excluded, so connection status updates never enable Save and
            // Cancel.
            if (!propertyChangedEventArgs.PropertyName.Equals("ConnectionState"))
            {
                EventAggregator.GetEvent<EnableEditMode>().Publish(true);
            }
        }

        private void OnDeleteConnection()
        {
            RemoveMeEvent?.Invoke(this);
        }
    }
}
