/*
 * Reads and stores the navigation position of the user interface, kept as the NavigationPosition
 * app setting through the injected configuration helper. A read that finds no value stores SideBar
 * through the same save path as an explicit request, so both end in ChangeAppSettings followed by
 * Save.
 */
using System;
using MelbeVex.Infrastructure.Common;
using ServiceContracts.Settings;
using NHibernate;
using Prism.Events;

namespace MelbeVex.Settings.UserInterface
{
    public class UiSettings : IUiSettings
    {
        #region Constants

        private const string NAVIGATION_POSITION = "NavigationPosition";
        public IConfigurationHelper ConfigurationHelper { get; set; }

        #endregion

        #region IUiSettings Members

        /// <summary>
        /// Defaults to SideBar when the setting is missing or empty, and writes that default back so
        /// later reads find a stored value. A value that names no NavigationPosition member makes
        /// Enum.Parse throw.
        /// </summary>
        public UiSettingsResponse GetUiSettings()
        {
            var navigationPosition = NavigationPosition.SideBar;
            // The setting is fetched here for the empty check and fetched again below for parsing.
            if (!String.IsNullOrEmpty(ConfigurationHelper.GetAppSettings(NAVIGATION_POSITION)))
            {
                navigationPosition =
                    (NavigationPosition)
                    Enum.Parse(typeof (NavigationPosition), 
                    ConfigurationHelper.GetAppSettings(NAVIGATION_POSITION));
            }
            else
            {
                SaveUiSettings(new UiSettingsRequest() {NavigationPosition = navigationPosition});
            }
            return new UiSettingsResponse() {NavigationPosition = navigationPosition};
        }

        public UiSettingsResponse SaveUiSettings(UiSettingsRequest request)
        {
            var response = new UiSettingsResponse();
            // The response echoes the requested value rather than reading the stored setting back.
            response.NavigationPosition = request.NavigationPosition;

            PersistSettingsInDatabase(request);
            return response;
        }

        #endregion

        #region Methods

        private void PersistSettingsInDatabase(UiSettingsRequest request)
        {
            // The enum is stored by member name, which is the text Enum.Parse in GetUiSettings
            // accepts.
            ConfigurationHelper.ChangeAppSettings(NAVIGATION_POSITION, request.NavigationPosition.ToString());
            // Save follows every change, so each request is written out on its own.
            ConfigurationHelper.Save();
      
        }
        #endregion
    }
}
