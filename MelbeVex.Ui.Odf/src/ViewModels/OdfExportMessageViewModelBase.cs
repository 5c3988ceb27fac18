/*
 * Base for ODF export view models. It tracks the competition, category and segment from tree
 * selection events and writes ODF messages into folders under the client export path read from
 * OdfExportSettings. SendCompetitionParticMessage takes the current competition setting from the
 * competition hub, has the export hub build one message, saves it as an XML file in a
 * competition-code folder and publishes RefreshOdfMessageListEvent. SendExportAll picks the
 * deepest selected level, fetches all of that level's messages and packs them into one zip through
 * CreateZipFile. FileWrapper, StreamWrapper, StatusBarHelper and OdfExportSettings are assigned
 * from outside and must be set before any export runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Odf.Helper;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Odf.Export;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfExportMessageViewModelBase : ExtendedBaseViewModel
    {
        /// <summary>
        /// Folder name used when there is no competition code or the subfolder name is empty.
        /// </summary>
        protected const string DEFAULT_EXPORT_FOLDER_NAME = "Export";
        /// <summary>
        /// Resolved once in the constructor and reused for every publish after a single-message
        /// export.
        /// </summary>
        private readonly RefreshOdfMessageListEvent _refreshOdfMessageListEvent;
        private CategoryDto _selectedCategoryDto;
        private CompetitionDto _selectedCompetitionDto;
        private SegmentDto _selectedSegmentDto;
        protected IHubProxy CompetitionHub;
        protected IHubProxy OdfExportHub;
        public IFileWrapper FileWrapper { get; set; }
        public IOdfExportSettings OdfExportSettings { get; set; }

        protected CategoryDto SelectedCategoryDto
        {
            get => _selectedCategoryDto;
            set
            {
                _selectedCategoryDto = value;
                RaisePropertyChanged(nameof(SelectedCategoryDto));
            }
        }

        public CompetitionDto SelectedCompetitionDto
        {
            get => _selectedCompetitionDto;
            set
            {
                _selectedCompetitionDto = value;
                RaisePropertyChanged(nameof(SelectedCompetitionDto));
            }
        }

        protected SegmentDto SelectedSegmentDto
        {
            get => _selectedSegmentDto;
            set
            {
                _selectedSegmentDto = value;
                RaisePropertyChanged(nameof(SelectedSegmentDto));
            }
        }

        public IStatusBarHelper StatusBarHelper { get; set; }

        public IStreamWrapper StreamWrapper { get; set; }

        /// <summary>
        /// Hubs come from the factory, and the tree subscription is made here, so selection
        /// tracking starts as soon as the object exists.
        /// </summary>
        public OdfExportMessageViewModelBase(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            OdfExportHub = factory.GetOdfExportHub();
            CompetitionHub = factory.GetCompetitionOnlyHub();

            var treeViewSelectionChangedEvent = eventAggregator.GetEvent<TreeViewSelectionChangedEvent>();
            _refreshOdfMessageListEvent = eventAggregator.GetEvent<RefreshOdfMessageListEvent>();
            treeViewSelectionChangedEvent.Subscribe(HandleTreeViewSelectionChangedEvent);
        }

        /// <summary>
        /// Read fresh on each export, so a folder changed in the connection settings applies to the
        /// next export.
        /// </summary>
        protected string GetDownloadFolder()
        {
            var output = OdfExportSettings.ReadOdfClientSettings();
            return output.OdfClientExportPath;
        }

        protected async void SendCompetitionParticMessage(OdfTableCompetition odfTable)
        {
            StatusBarHelper.ShowStatus("Exporting ODF...", appearance: ProgressBarAppearance.Indeterminate);

            var settings = await CompetitionHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings",
                new Request());
            // Uses the first setting marked IsCurrent. If none is marked, the method returns
            // before any message is requested.
            var currentSetting = settings.Settings.FirstOrDefault(s => s.IsCurrent);

            if (currentSetting == null)
            {
                return;
            }

            var competitionCode = currentSetting.OdfCompetitionCode;
            var input = new OdfExportMessageRequest
            {
                CompetitionSettingIdentifier = currentSetting.SettingsId,
                MessageType = odfTable
            };

            // The method name is passed as a string and must match the server hub's method name
            // exactly as written.
            var output =
                await OdfExportHub.Invoke<CreateOdfMessageResponse>("CreateOdfMassageForExport", input);
            var baseFolder = GetDownloadFolder();

            // A null competition code puts the file under the DEFAULT_EXPORT_FOLDER_NAME folder.
            var competitionFolder = competitionCode ?? DEFAULT_EXPORT_FOLDER_NAME;

            if (!output.Successfull)
            {
                MessageBox.ShowUserNotification(MelbeVex.Ui.Infrastructure.Properties.Properties.Information,Odf.Properties.Resources.ExportNotSuccessfull);
                return;
            }

            var exportFolder = Path.Combine(baseFolder, competitionFolder);
            // Local time to the second, for example a name shaped like
            // <odfTable>_yy-MM-dd_HH-mm-ss.xml. Two exports of the same table within one second
            // produce the same path.
            var creationTime = DateTime.Now.ToString("yy-MM-dd_HH-mm-ss");
            var filePath = Path.Combine(exportFolder, $"{odfTable}_{creationTime}.xml");

            // WriteTo writes nothing when the folder check fails, so success is not reported then.
            if (!FileWrapper.CheckDirectory(filePath))
            {
                MessageBox.ShowUserNotification(MelbeVex.Ui.Infrastructure.Properties.Properties.Information,Odf.Properties.Resources.ExportNotSuccessfull);
                return;
            }

            // After the file is written, the status bar is cleared, success is shown, and true is
            // published so message lists reload.
            FileWrapper.WriteTo(filePath, output.MessageContent);
            StatusBarHelper.HideStatus();
            ShowExportSuccessfully();
            _refreshOdfMessageListEvent.Publish(true);
        }

        /// <summary>
        /// With no segment and no category, the whole competition is exported. With a category but
        /// no segment, that category is exported. With any segment, that segment is exported, and
        /// that branch also reads SelectedCategoryDto.Name, so a category must be set as well.
        /// </summary>
        protected void SendExportAll()
        {
            if (_selectedSegmentDto == null && _selectedCategoryDto == null)
            {
                ExportAllCompetitionXml();
            }
            else if (_selectedSegmentDto == null)
            {
                ExportAllCategoryXml();
            }
            else
            {
                ExportAllSegmentXml();
            }
        }

        protected void ShowExportSuccessfully()
        {
            MessageBox.ShowUserNotification(MelbeVex.Ui.Infrastructure.Properties.Properties.Information,Odf.Properties.Resources.ExportSuccessfull);
        }

        /// <summary>
        /// Builds the archive in memory and then writes it to baseFolder, followed by the
        /// competition and optional category and segment subfolders. Returns whether the archive
        /// was written.
        /// </summary>
        private bool CreateZipFile(IEnumerable<OdfXmlDto> odfXmlDtoList, string subFolderName)
        {
            // Progress is set to a fixed 50 and is not advanced per entry.
            StatusBarHelper.ShowStatus("Creating Zip file...", appearance: ProgressBarAppearance.Visible);
            StatusBarHelper.UpdateProgress(50);

            var baseFolder = GetDownloadFolder();
            // subFolderName can contain directory separators, for example code, separator,
            // category name, which gives nested folders under the base folder.
            string competitionFolder = string.IsNullOrEmpty(subFolderName) ? DEFAULT_EXPORT_FOLDER_NAME : subFolderName;
            var exportFolder = Path.Combine(baseFolder, competitionFolder);

            // Stops without writing the archive when the directory check fails and notifies the
            // user.
            if (!FileWrapper.CheckDirectory(exportFolder))
            {
                MessageBox.ShowUserNotification(MelbeVex.Ui.Infrastructure.Properties.Properties.Information,Odf.Properties.Resources.ExportNotSuccessfull);
                return false;
            }

            using (var memoryStream = StreamWrapper.GetMemoryStream())
            {
                // leaveOpen is true, so disposing the archive writes the zip's central directory
                // without closing memoryStream. The stream is still needed for the copy below.
                using (var archive = new System.IO.Compression.ZipArchive(memoryStream,
                    System.IO.Compression.ZipArchiveMode.Create, true))
                {
                    // One-based counter formatted to five digits, so the first entry is named
                    // 00001_... and the twelfth 00012_..., which keeps entries in export order.
                    var odfIndex = 1;
                    foreach (var odfXmlDto in odfXmlDtoList)
                    {
                        // A missing CreationStamp becomes default(DateTime) in the name instead of
                        // throwing.
                        var odfMessageFileName = $"{odfIndex:00000}_{odfXmlDto.CreationStamp.GetValueOrDefault():yy-MM-dd_HH-mm-ss-fff}_{odfXmlDto.OdfMessageType}_{odfXmlDto.Version}.xml";

                        using (var fileToCompressStream = archive.CreateEntry(odfMessageFileName).Open())
                        {
                            using (StreamWriter writer = new StreamWriter(fileToCompressStream))
                            {
                                writer.Write(odfXmlDto.MessageContent);
                                writer.Flush();
                                writer.Close();
                            }
                        }
                        odfIndex++;
                    }
                }

                // The zip name uses local time with "hh", the 12-hour clock, down to milliseconds.
                using (
                    var fileStream =
                        new FileStream(
                            Path.Combine(exportFolder,
                                $"OdfFiles{DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss_fff")}.zip"), FileMode.Create))
                {
                    // Building the archive left the position at the end, so it is rewound or
                    // nothing would be copied.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    memoryStream.CopyTo(fileStream);
                    fileStream.Close();
                }
                memoryStream.Close();
            }
            return true;
        }

        /// <summary>
        /// The zip goes to &lt;competition code&gt;/&lt;category name&gt;. For example, a category
        /// named "Men/Junior" becomes "MenJunior" because '/' is an invalid file-name character.
        /// </summary>
        private async void ExportAllCategoryXml()
        {
            StatusBarHelper.ShowStatus("Exporting ODF...", appearance: ProgressBarAppearance.Indeterminate);

            var input = new OdfExportCategoryXmlRequest
            {
                CategoryId = new Identifier
                {
                    Id = SelectedCategoryDto.Id
                }
            };

            var output =
                await OdfExportHub.Invoke<OdfExportXmlResponse>("ExportAllCategoryOdfMessages", input);

            StringBuilder subFolderName = new StringBuilder();
            subFolderName.Append(RemoveIllegalFileNameChars(output.CompetitionCode));
            subFolderName.Append(Path.DirectorySeparatorChar);
            subFolderName.Append(RemoveIllegalFileNameChars(SelectedCategoryDto.Name));

            var zipFileWritten = CreateZipFile(output.OdfXmls, subFolderName.ToString());
            StatusBarHelper.HideStatus();
            if (zipFileWritten)
            {
                ShowExportSuccessfully();
            }
        }

        /// <summary>
        /// Only the cleaned competition code names the folder. A null code becomes an empty string,
        /// so CreateZipFile falls back to DEFAULT_EXPORT_FOLDER_NAME.
        /// </summary>
        private async void ExportAllCompetitionXml()
        {
            StatusBarHelper.ShowStatus("Exporting ODF...", appearance: ProgressBarAppearance.Indeterminate);

            var input = new OdfExportCompetitionXmlRequest
            {
                CompetitionId = new Identifier
                {
                    Id = SelectedCompetitionDto.Id
                }
            };

            var output =
                await OdfExportHub.Invoke<OdfExportXmlResponse>("ExportAllCompetitionOdfMessages", input);
            var safeCompetitionName = RemoveIllegalFileNameChars(output.CompetitionCode);
            var zipFileWritten = CreateZipFile(output.OdfXmls, safeCompetitionName);
            StatusBarHelper.HideStatus();
            if (zipFileWritten)
            {
                ShowExportSuccessfully();
            }
        }

        /// <summary>
        /// Builds a three-level path, &lt;code&gt;/&lt;category&gt;/&lt;segment&gt;, and needs both
        /// SelectedCategoryDto and SelectedSegmentDto to be non-null.
        /// </summary>
        private async void ExportAllSegmentXml()
        {
            StatusBarHelper.ShowStatus("Exporting ODF...", appearance: ProgressBarAppearance.Indeterminate);

            var input = new OdfExportSegmentXmlRequest
            {
                SegmentId = new Identifier
                {
                    Id = SelectedSegmentDto.Id
                }
            };

            var output =
                await OdfExportHub.Invoke<OdfExportXmlResponse>("ExportAllSegmentOdfMessages", input);

            StringBuilder subFolderName = new StringBuilder();
            subFolderName.Append(RemoveIllegalFileNameChars(output.CompetitionCode));
            subFolderName.Append(Path.DirectorySeparatorChar);
            subFolderName.Append(RemoveIllegalFileNameChars(SelectedCategoryDto.Name));
            subFolderName.Append(Path.DirectorySeparatorChar);
            subFolderName.Append(RemoveIllegalFileNameChars(SelectedSegmentDto.Name));

            var zipFileWritten = CreateZipFile(output.OdfXmls, subFolderName.ToString());
            StatusBarHelper.HideStatus();
            if (zipFileWritten)
            {
                ShowExportSuccessfully();
            }
        }

        /// <summary>
        /// The competition is assigned last, so when its PropertyChanged triggers observing
        /// commands, the segment and category are already updated.
        /// </summary>
        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            SelectedSegmentDto = args.SelectedSegment;
            SelectedCategoryDto = args.SelectedCategory;
            SelectedCompetitionDto = args.SelectedCompetition;
        }

        /// <summary>
        /// Null input gives an empty string. Invalid characters are dropped, not replaced, for
        /// example "A:B" becomes "AB".
        /// </summary>
        private static string RemoveIllegalFileNameChars(string input)
        {
            if (input == null)
            {
                return string.Empty;
            }

            var illegal = System.IO.Path.GetInvalidFileNameChars();
            var withoutIllegalChars = input.Where(c => !illegal.Contains(c));
            var result = withoutIllegalChars.ToArray();
            return new string(result);
        }
    }
}
