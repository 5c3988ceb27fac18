/*
 * Exposes the skating archive over SignalR. Clients can read or change the configured archive
 * address, or trigger a download that fetches a competition's zip and returns its files as text.
 * GetInitialDownload runs three steps in order: it reads the address from settings, downloads into
 * the executing assembly's folder, then extracts from that same folder. The download must
 * therefore finish before extraction reads the zip.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.SkatingArchive.Extract;
using MelbeVex.SkatingArchive.WebRequest;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.SkatingArchive;

namespace MelbeVex.SkatingArchive
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class SkatingArchiveHub : Hub, ISkatingArchive
    {
        private const string SKATING_ARCHIVE_ADDRESS = "SkatingArchiveAddress";

        /// <summary>
        /// These are assigned from outside and used without null checks, so all three must be set
        /// before any hub method runs.
        /// </summary>
        public IConfigurationHelper ConfigurationHelper { get; set; }
        public IExtractZip ExtractZip { get; set; }
        public ISkatingArchiveWebRequest SkatingArchiveWebRequest { get; set; }

        public DownloadResponse GetInitialDownload(GetInitialDownloadRequest request)
        {
            string? folderLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (folderLocation == null)
            {
                return new DownloadResponse { Successfull = false };
            }

            string competitionCode = request.CompetitionCode;
            SkatingArchiveAddressResponse skatingArchiveAddressResponse = GetSkatingArchiveAddress(new Request());
            // With SkatingArchiveWebRequest, false means only that the code would put the zip
            // outside the folder. Download errors arrive as exceptions, which propagate to the
            // caller.
            if (!SkatingArchiveWebRequest.RequestFile(skatingArchiveAddressResponse.SkatingArchiveAddress, folderLocation, competitionCode))
            {
                return new DownloadResponse { Successfull = false };
            }

            // Rebuilds the path RequestFile wrote, so with code ABC the zip read is the assembly
            // folder plus ABC.zip.
            string zipFileName = Path.Combine(folderLocation, competitionCode) + ".zip";
            Dictionary<string, string>? files = ExtractZip.ExtractFromZip(zipFileName, competitionCode);
            return files != null && files.Count > 0
                ? new DownloadResponse { Successfull = true, Files = files }
                : new DownloadResponse { Successfull = false };
        }

        public SkatingArchiveAddressResponse GetSkatingArchiveAddress(Request request)
        {
            return new SkatingArchiveAddressResponse
            {
                SkatingArchiveAddress = ConfigurationHelper.GetAppSettings(SKATING_ARCHIVE_ADDRESS)
            };
        }

        public SkatingArchiveAddressResponse SaveSkatingArchiveAddress(SaveSkatingArchiveAddressRequest request)
        {
            SkatingArchiveAddressResponse response = new SkatingArchiveAddressResponse();
            response.SkatingArchiveAddress = request.SaveSkatingArchiveAddress;

            // Save persists what ChangeAppSettings changed, and the response echoes the request
            // value rather than re-reading the setting.
            ConfigurationHelper.ChangeAppSettings(SKATING_ARCHIVE_ADDRESS, request.SaveSkatingArchiveAddress);
            ConfigurationHelper.Save();

            return response;
        }
    }
}
