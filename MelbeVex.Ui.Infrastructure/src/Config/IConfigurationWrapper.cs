/*
 * Contract over the stored connections and the current connection, the local company and temp
 * folders, and the UI settings, including client-side paths for PDF output, Odf export and archive
 * downloads, and the PDF print approach.
 */
using System.Collections.Generic;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Infrastructure.Config
{
    public interface IConfigurationWrapper
    { 
        IList<UiConnection> GetAllConnections();
        /// <summary>
        /// Looks up a connection string by name; SetConnection stores one under a name and
        /// RemoveConnection drops it.
        /// </summary>
        string GetConnection(string name);
        string GetCurrentConnection();
        string GetLocalCompanyFolder();
        string GetLocalTempFolder();
        UiSettings GetUiSettings();
        bool IsRemoteConnected();
        void RemoveConnection(string name);
        void SaveUiSettings();
        void SetConnection(string name, string connectionString);
        void SetCurrentConnection(string name);
        void SetOdfClientExportPath(string path);
        void SetPdfClientOutputPath(string path);
        void SetPdfPrintApproach(PrintApproach approach);
        void SetSavePdfOnClient(bool savePdf);
        void SetSkatingArchiveClientDownloadPath(string path);
    }
}
