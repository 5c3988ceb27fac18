using ServiceContracts.Judges;

namespace ServiceContracts.Print
{
    /// <summary>
    /// Asks for an existing PDF to be rebuilt, with CurrentPdfId naming the stored report to
    /// replace.
    /// </summary>
    public class ReCreatePdfRequest : Request
    {
        /// <summary>
        /// Not used, if edit the file does. Still implemented to satisfy hovtp interface
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Correction count carried over to the rebuilt report.
        /// </summary>
        public int Correction { get; set; }
        /// <summary>
        /// Id of the stored PDF that is rebuilt; zero is the integer default when the caller leaves
        /// it unset.
        /// </summary>
        public int CurrentPdfId { get; set; }

        /// <summary>
        /// Not used, if edit the file does. Still implemented to satisfy hovtp interface
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Selects which print table the rebuilt report is taken from.
        /// </summary>
        public PrintTable PrintThat { get; set; }

        /// <summary>
        /// Not used, if edit the file does. Still implemented to satisfy hovtp interface
        /// </summary>
        public ReportResizeBy ResizeBy { get; set; }

        /// <summary>
        /// Marks the rebuilt report as revised.
        /// </summary>
        public bool RevisedFlag { get; set; }
        /// <summary>
        /// Marks the rebuilt report as a test print.
        /// </summary>
        public bool TestFlag { get; set; }

        /// <summary>
        /// Not used, if edit the file does. Still implemented to satisfy hovtp interface
        /// </summary>
        public int Version { get; set; }
    }
}
