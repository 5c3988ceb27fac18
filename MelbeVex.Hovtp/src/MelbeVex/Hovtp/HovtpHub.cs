/*
 * Keeps a list of connection settings read from app settings, opens and closes each connection
 * through one of two client wrappers, and lets hub callers change and persist those settings. The
 * "Hovtp" app setting holds a semicolon-separated list of setting names. Each named setting holds
 * one semicolon-separated connection string, which LoadHovtpConfiguration parses and
 * GetConnectionString writes back in the same field order. CheckHovtp decides for each endpoint
 * whether the HOVTP or the REST wrapper handles it. State changes raised by either wrapper are
 * pushed to all connected clients.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Hovtp;
using ServiceContracts.Hovtp.Interfaces;
using System.Linq;
using System.Text;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts.Hovtp.Models;

namespace MelbeVex.Hovtp
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class HovtpHub : Hub<IHovtpCallBack>, IHovtpHub
    {
        /// <summary>
        /// Name limit used in non-Free user modes when GreenroomSocialXData is purchased.
        /// </summary>
        private const int FEATURE_HOVTP = 10;
        /// <summary>
        /// Name limit used in non-Free user modes without that feature.
        /// </summary>
        private const int FEDERATION_HOVTP = 1;
        private readonly IConfigurationHelper _configurationHelper;
        private readonly IHubContext<HovtpHub, IHovtpCallBack> _hubContext;
        
        private readonly IHttpOvtpClientWrapper _httpOvtpClientWrapper;
        private readonly IHttpRestClientWrapper _httpRestClientWrapper;
        /// <summary>
        /// Current settings, rebuilt by LoadHovtpConfiguration; their ids are assigned at load
        /// time, not read from configuration.
        /// </summary>
        private readonly List<SettingDto> _httpSettings;
        private readonly IPermissionManagement _permissionManagement;
        public IMapper Mapper { get; set; }

        #region Construction and Destruction

        /// <summary>
        /// Each construction subscribes to both wrappers, reloads the settings and connects every
        /// enabled setting. Dispose detaches the handlers so the wrappers stop holding delegates to
        /// a disposed hub.
        /// </summary>
        public HovtpHub(IHttpOvtpClientWrapper httpOvtpClientWrapper, IHttpRestClientWrapper httpRestClientWrapper, IConfigurationHelper configurationHelper, IPermissionManagement permissionManagement, IHubContext<HovtpHub, IHovtpCallBack> hubContext)
        {
            _hubContext = hubContext;
            _httpOvtpClientWrapper = httpOvtpClientWrapper;
            _httpRestClientWrapper = httpRestClientWrapper;         
            _configurationHelper = configurationHelper;            
            _permissionManagement = permissionManagement;
            _httpOvtpClientWrapper.CurrentStateEvent += BroadcastUpdateConnectionState;
            _httpRestClientWrapper.CurrentStateEvent += BroadcastUpdateConnectionState;
            _httpSettings = new List<SettingDto>();
            
            // Loading must come before ConnectAll, which iterates the freshly filled list.
            LoadHovtpConfiguration();
            ConnectAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _httpOvtpClientWrapper.CurrentStateEvent -= BroadcastUpdateConnectionState;
                _httpRestClientWrapper.CurrentStateEvent -= BroadcastUpdateConnectionState;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Interfaces Implementations       

        #region IHovtpHub Members

        /// <summary>
        /// Copies the request onto the stored setting, persists all settings, then connects through
        /// the wrapper chosen by the updated EndPointExtension. An unknown id yields an empty
        /// response and changes nothing.
        /// </summary>
        public ConnectClientResponse ConnectClient(ConnectClientRequest request)
        {
            var connectionDto = GetConnectionDto(request.Id);

            if (connectionDto == null)
                return new ConnectClientResponse();

            Mapper.Map(request, connectionDto);
            SaveAll(_httpSettings);
            
            if (CheckHovtp(connectionDto.EndPointExtension))
                _httpOvtpClientWrapper.ConnectToClient(connectionDto);
            else
                _httpRestClientWrapper.ConnectToClient(connectionDto);
            var response = new ConnectClientResponse
            {
                Id = connectionDto.Id
            };
            // The response echoes the stored setting after the request has been applied to it.
            Mapper.Map(connectionDto, response);
            return response;
        }

        public DisconnectClientResponse DisconnectClient(DisconnectClientRequest request)
        {
            var connectionDto = GetConnectionDto(request.Id);

            if (connectionDto == null)
                return new DisconnectClientResponse();
            
            // Disconnecting happens before the request is mapped, so the wrapper and setting used
            // are those of the previous configuration.
            if (CheckHovtp(connectionDto.EndPointExtension))
                _httpOvtpClientWrapper.DisconnectFromClient(connectionDto);
            else
                _httpRestClientWrapper.DisconnectFromClient(connectionDto);
            Mapper.Map(request, connectionDto);
            SaveAll(_httpSettings);
            var response = new DisconnectClientResponse();
            response.Id = connectionDto.Id;
            Mapper.Map(connectionDto, response);
            return response;
        }

        public GetConnectionStateResponse GetConnectionState(GetConnectionStateRequest request)
        {
            // Unknown ids return an empty response, like ConnectClient and
            // DisconnectClient.
            var connectionDto = GetConnectionDto(request.Id);
            if (connectionDto == null)
                return new GetConnectionStateResponse();
            // Routing follows the stored EndPointExtension, the same rule used for connecting.
            var connectionStateDto = CheckHovtp(connectionDto.EndPointExtension) ? _httpOvtpClientWrapper.GetConnectionState(request.Id) : _httpRestClientWrapper.GetConnectionState(request.Id);
            return new GetConnectionStateResponse
            {
                ConnectionStateDto = connectionStateDto
            };
        }

        /// <summary>
        /// Returns the hub's own list instance, not a copy.
        /// </summary>
        public GetHovtpSettingResponse GetHovtpSettings(GetHovtpSettingRequest request)
        {
            return new GetHovtpSettingResponse
            {
                SettingDtoList = _httpSettings
            };
        }

        /// <summary>
        /// Order matters. Connections from the old settings are closed first, then the new list is
        /// persisted, reloaded from configuration and reconnected. Reloading assigns new ids, so
        /// ids from earlier responses no longer match.
        /// </summary>
        public SaveHovtpSettingResponse SaveHovtpSettings(SaveHovtpSettingRequest request)
        {
            DisconnectAll();
            SaveAll(request.SaveSettingDtoList);
            LoadHovtpConfiguration();
            ConnectAll();
            return new SaveHovtpSettingResponse()
            {
                SaveSettingDtoList = _httpSettings
            };
        }

        #endregion

        #endregion
        #region Private Methods

        /// <summary>
        /// Uses the injected IHubContext, whose Clients reach all connected clients independently
        /// of this hub instance.
        /// </summary>
        private void BroadcastUpdateConnectionState(ConnectionStateDto connectionStateDto)
        {
            _hubContext.Clients.All.UpdateConnectionsState(connectionStateDto);
        }

        /// <summary>
        /// Null or empty selects HOVTP; otherwise a case-insensitive match on "HOVTP" or a
        /// lowercase match on "api/odf" does. Example: "/Api/ODF/data" lowercases to
        /// "/api/odf/data" and selects HOVTP, while "rest/items" selects the REST wrapper.
        /// </summary>
        private static bool CheckHovtp(string endPointExtension)
        {
            return string.IsNullOrEmpty(endPointExtension) || endPointExtension.ToUpper().Contains("HOVTP") || endPointExtension.ToLower().Contains("api/odf");
        }

        /// <summary>
        /// Only settings with UseConnection set are connected, and DisconnectAll applies the same
        /// filter to the same list.
        /// </summary>
        private void ConnectAll()
        {
            foreach (var httpDto in _httpSettings.Where(x => x.UseConnection))
            {
                if (CheckHovtp(httpDto.EndPointExtension))
                    _httpOvtpClientWrapper.ConnectToClient(httpDto);
                else
                    _httpRestClientWrapper.ConnectToClient(httpDto);
            }
        }       
        private void DisconnectAll()
        {
            foreach (var httpDto in _httpSettings.Where(x => x.UseConnection))
            {
                if (CheckHovtp(httpDto.EndPointExtension))
                    _httpOvtpClientWrapper.DisconnectFromClient(httpDto);
                else
                    _httpRestClientWrapper.DisconnectFromClient(httpDto);
            }
        }

        private SettingDto GetConnectionDto(Guid connectionId)
        {
            return _httpSettings.FirstOrDefault(x => x.Id == connectionId);
        }

        /// <summary>
        /// Field order must match the indexes read in LoadHovtpConfiguration. Booleans append as
        /// "True" or "False", which bool.Parse reads back, and Id is not written. Example: name
        /// "A", extension "hovtp", host "h", port "80", enabled, other flags false gives
        /// "A;hovtp;h;80;True;False;False;False".
        /// </summary>
        private static string GetConnectionString(SettingDto httpSetting)
        {
            var connectionString = new StringBuilder();

            connectionString.Append(httpSetting.ConnectionName);
            connectionString.Append(";");
            connectionString.Append(httpSetting.EndPointExtension);
            connectionString.Append(";");
            connectionString.Append(httpSetting.IpAddress);
            connectionString.Append(";");
            connectionString.Append(httpSetting.Port);
            connectionString.Append(";");
            connectionString.Append(httpSetting.UseConnection);
            connectionString.Append(";");
            connectionString.Append(httpSetting.UseExtendedOdf);
            connectionString.Append(";");
            connectionString.Append(httpSetting.UseSecureConnectionHttps);
            connectionString.Append(";");
            connectionString.Append(httpSetting.ClockDisabled);

            return connectionString.ToString();
        }

        /// <summary>
        /// Reads the "Hovtp" list and splits it on ';'. In Free mode every name is kept. In any
        /// other mode only the first name is kept, or the first ten when the feature is purchased.
        /// Example: "Hovtp1;Hovtp2;Hovtp3" without the feature yields just "Hovtp1". An empty or
        /// null list yields no names.
        /// </summary>
        private IEnumerable<string> GetNames()
        {
            var listConnections = _configurationHelper.GetAppSettings("Hovtp");

            if (string.IsNullOrEmpty(listConnections))
                return new List<string>();

            var ListNames = listConnections.Split(';');
            var listRestrictedNames = new List<string>();

            if (_permissionManagement.GetUserMode() != UserMode.Free)
            {
                int restrictedNumberOfElements = FEDERATION_HOVTP;

                if (_permissionManagement.IsFeaturePurchased(PermissionForFeature.GreenroomSocialXData))
                    restrictedNumberOfElements = FEATURE_HOVTP;

                foreach (var name in ListNames)
                {
                    // Once the limit reaches zero the loop keeps running but adds nothing.
                    if (restrictedNumberOfElements <= 0)
                        continue;

                    listRestrictedNames.Add(name);
                    restrictedNumberOfElements--;
                }
            }
            else
            {
                listRestrictedNames = new List<string>(ListNames);
            }

            return listRestrictedNames;
        }

        /// <summary>
        /// Out-of-range indexes return null, so a shorter connection string leaves its trailing
        /// fields null. LoadHovtpConfiguration then treats a null flag as "False".
        /// </summary>
        private static string GetValue(IReadOnlyList<string> connectionString, int index)
        {
            if (index >= 0 && index < connectionString.Count)
                return connectionString[index];

            return null;
        }

        private void LoadHovtpConfiguration()
        {
            // Clearing first keeps a reload from duplicating settings.
            _httpSettings.Clear();
            var httpOvtpNames = GetNames();

            foreach (var name in httpOvtpNames)
            {
                // Only positions 0 to 7 are read, so any fields after the eighth are ignored.
                var connectionString = _configurationHelper.GetAppSettings(name).Split(';');

                // A fresh Guid on every load means an id is valid only until the next reload.
                var httpSetting = new SettingDto
                {
                    ConnectionName = GetValue(connectionString, 0),
                    EndPointExtension = GetValue(connectionString, 1),
                    IpAddress = GetValue(connectionString, 2),
                    Port = GetValue(connectionString, 3),
                    UseConnection = bool.Parse(GetValue(connectionString, 4) ?? "False"),
                    UseExtendedOdf = bool.Parse(GetValue(connectionString, 5) ?? "False"),
                    UseSecureConnectionHttps = bool.Parse(GetValue(connectionString, 6) ?? "False"),
                    ClockDisabled = bool.Parse(GetValue(connectionString, 7) ?? "False"),
                    Id = Guid.NewGuid()
                };
                         
                _httpSettings.Add(httpSetting);
            }
        }

        /// <summary>
        /// Removes the settings named by the current list, as limited by GetNames. It then writes
        /// the given settings as Hovtp1, Hovtp2 and so on, and points "Hovtp" at them. Example: two
        /// settings produce "Hovtp1;Hovtp2" once the trailing ';' is trimmed. An empty list stores
        /// an empty string, which GetNames reads as no names.
        /// </summary>
        private void SaveAll(IList<SettingDto> httpSettings)
        {           
            var httpOvtpNames = GetNames();
            
            foreach (var name in httpOvtpNames)
                _configurationHelper.RemoveAppSettings(name);
            var listValues = string.Empty;

            for (var index = 0; index < httpSettings.Count; index++)
            {
                var settingName = "Hovtp" + (index + 1);
                listValues = listValues + settingName + ";";
                var connectionString = GetConnectionString(httpSettings[index]);
                _configurationHelper.ChangeAppSettings(settingName, connectionString);
            }
            _configurationHelper.ChangeAppSettings("Hovtp", listValues.TrimEnd(';'));                    
            // Save is called once, after every key has been changed.
            _configurationHelper.Save();
        }

        #endregion      
    }
}
