using System.Collections.Generic;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Infrastructure.Config
{
    /// <summary>
    /// The client's own settings, stored as XML by the configuration wrapper: the backend
    /// connections, the current one and the local output paths.
    /// </summary>
    public class UiSettings
    {
        public const string DEFAULT_CONNECTION_NAME = "Default";

        public const string DEFAULT_ADDRESS = "localhost:8080";

        public List<UiConnection> Connections { get; set; } = new List<UiConnection>();

        /// <summary>
        /// Name of the connection in use.
        /// </summary>
        public string Current { get; set; } = DEFAULT_CONNECTION_NAME;

        /// <summary>
        /// Backend address used when no current connection is set.
        /// </summary>
        public string FsManagerAddress { get; set; } = DEFAULT_ADDRESS;

        public string OdfClientExportPath { get; set; }

        public string PdfClientOutputPath { get; set; }

        public PrintApproach PdfPrintApproach { get; set; }

        public bool SavePdfOnClient { get; set; }

        public string SkatingArchiveClientDownloadPath { get; set; }
    }
}
