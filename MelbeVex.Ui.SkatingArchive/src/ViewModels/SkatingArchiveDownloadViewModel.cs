/*
 * Downloads the initial skating archive files for the current competition and writes them under a
 * local folder. OnDownload asks the competition hub for the competition settings and picks a
 * competition code. It then requests the files from the skating archive hub, works out the
 * download folder from settings and writes each returned file through the file wrapper. The
 * settable properties are not assigned in the constructor and must be set before the command runs.
 * Every path through OnDownload ends with a user notification.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.SkatingArchive.Helper;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.SignalR;
using ServiceContracts.SkatingArchive;

namespace MelbeVex.Ui.SkatingArchive.ViewModels
{
    public class SkatingArchiveDownloadViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IHubProxy _competitionHub;
        private readonly IHubProxy _skatingArchiveHub;
        private string _downloadFolder;

        public IConfigurationWrapper ConfigurationWrapper { get; set; }
        public ICommand DownloadCommand { get; }
        public IEventAggregator EventAggregator { get; set; }
        public ISkatingArchiveSettings SkatingArchiveSettings { get; set; }
        public IFileWrapper FileWrapper { get; set; }

        // ReSharper disable once SuggestBaseTypeForParameter
        public SkatingArchiveDownloadViewModel(IServiceFactory serviceFactory)
        {
            _competitionHub = serviceFactory.GetCompetitionOnlyHub();
            _skatingArchiveHub = serviceFactory.GetSkatingArchiveHub();

            DownloadCommand = new DelegateCommand(OnDownload);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public async void OnDownload()
        {
            var competitionSettings = await _competitionHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
            // The code comes from the first setting marked current; with no such setting the code
            // is null and the download stops below.
            var request = new GetInitialDownloadRequest()
            {
                CompetitionCode = competitionSettings.Settings.FirstOrDefault(s => s.IsCurrent)?.OdfCompetitionCode
            };

            if (string.IsNullOrEmpty(request.CompetitionCode))
            {
                MessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Information, Properties.Resources.CompetitionCodeMissing);
                return;
            }

            var response = await _skatingArchiveHub.Invoke<DownloadResponse>("GetInitialDownload", request);
            if (response.Successfull)
            {
                var skatingArchiveClientSettings = SkatingArchiveSettings.ReadSkatingArchiveClientSettings();
                _downloadFolder = skatingArchiveClientSettings.SkatingArchiveClientDownloadPath;
                // An empty path from the settings helper falls back to the path read directly from
                // the UI settings; if both are empty, nothing is written.
                if (string.IsNullOrEmpty(_downloadFolder))
                {
                    UiSettings uiSettings = ConfigurationWrapper.GetUiSettings();
                    _downloadFolder = uiSettings.SkatingArchiveClientDownloadPath;
                }
                if (string.IsNullOrEmpty(_downloadFolder))
                {
                    MessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Information, Properties.Resources.DownloadNotSuccessful);
                    return;
                }
                // Files go into a subfolder named after the competition code; for example, folder
                // D:\Archive and code ABC give D:\Archive\ABC.
                var targetFolder = Path.Combine(_downloadFolder, request.CompetitionCode ?? string.Empty);

                foreach (var file in response.Files.Keys)
                {
                    var filePath = Path.Combine(targetFolder, file);
                    // A key such as ..\x.txt, or a rooted path, resolves outside the target folder
                    // and is skipped without notice; all other keys are written.
                    if (!IsInsideFolder(targetFolder, filePath))
                    {
                        continue;
                    }
                    FileWrapper.WriteTo(filePath, response.Files[file]);
                }
                // This notification is shown after the loop even when some entries were skipped.
                MessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Information, Properties.Resources.DownloadSuccessful);
            }
            else
            {
                MessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Information, Properties.Resources.DownloadNotSuccessful);
            }


        }

        /// <summary>
        /// Compares full paths case-insensitively after giving the root exactly one trailing
        /// separator, so C:\dl\ABC accepts C:\dl\ABC\a.xml but rejects C:\dl\ABCD\a.xml.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
