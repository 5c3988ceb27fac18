/*
 * Describes one editable connection entry on the settings screen: its address fields, flags,
 * current state and delete command. RemoveMeEvent lets the owning list drop the entry, and
 * UseConnectionEvent tells the owner when UseConnection is switched.
 */
using ServiceContracts.Hovtp.Models;
using System;
using System.Windows.Input;

namespace MelbeVex.Ui.Hovtp.ViewModels
{
    public interface ICurrentSettingViewModel
    {
        event Action<ICurrentSettingViewModel> RemoveMeEvent;
        string ConnectionName { get; set; }
        Guid Id { get; set; }
        string IpAddress { get; set; }
        string Port { get; set; }
        string EndPointExtension { get; set; }
        ICommand DeleteCommand { get; set; }
        ConnectionState ConnectionState { get; set; }
        bool UseSecureConnectionHttps { get; set; }
        bool UseExtendedOdf { get; set; }
        bool ClockDisabled { get; set; }
        bool UseConnection { get; set; }
        event Action<ICurrentSettingViewModel> UseConnectionEvent;
        /// <summary>
        /// SettingsViewModel calls this before it flips UseConnection back in code, and calls
        /// RegisterNotifyHandling right after, so the pair brackets a change made by code rather
        /// than by the user.
        /// </summary>
        void UnregisterNotifyHandling();
        
        void RegisterNotifyHandling();
    }
}
