/*
 * Saves report documents in three ways: it writes a serialized document to its file path, passes
 * the newer document type to an external saver, or stores the serialized text as a PDF message
 * record in the database. SaveCpDocumentToDataBase calls SerializeCpDocument, so the stored text
 * uses the same serializer settings as the file output. It takes ORIS code, version and correction
 * from the first printinfo entry. SessionManager must be set before the database method is called;
 * no other state is kept between calls.
 */
namespace MelbeVex.Print.ReportDocument
{
    using MelbeVex.Infrastructure.Common.Connections;
    using MelbeVex.Infrastructure.DomainModel.Competition;
    using MelbeVex.Infrastructure.DomainModel.Print;

    using NHibernate;

    using ServiceContracts;
    using ServiceContracts.Print;

    using DradeZa.CpUtility;

    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The CP document saver.
    /// </summary>
    public class CpDocumentSaver : ICpDocumentSaver
    {
        /// <summary>
        /// Gets or sets the session manager.
        /// </summary>
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Saves the cp document.
        /// </summary>
        /// <param name="document">The document.</param>
        public void SaveCpDocument(CpDocument document)
        {
            var cpSerializer = new CpSerializer<CpDocument>(false);
            // FileMode.Create truncates an existing file, so each save replaces the previous
            // content instead of appending to it.
            using (var fs = File.Open(document.GetCpFilePath(), FileMode.Create, FileAccess.Write))
            {
                cpSerializer.Serialize(fs, document, new UTF8Encoding(true));
            }

            // Runs after the stream is disposed, so the newline lands after the serializer's
            // output.
            File.AppendAllText(document.GetCpFilePath(), System.Environment.NewLine);
        }

        /// <summary>
        /// Saves the cp document.
        /// </summary>
        /// <param name="document">The document.</param>
        public void SaveCpDocument(CPDocument.Next.Document document)
        {
            CPDocument.Next.Operations.DocumentSaver.Save(document, true);
        }

        /// <summary>
        /// Saves the cp document to data base.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="createPdfRequest">The create PDF request.</param>
        /// <returns>
        /// The <see cref="int" />.
        /// </returns>
        public int SaveCpDocumentToDataBase(CpDocument document, Request createPdfRequest)
        {
            var createPdfSegmentRequest = createPdfRequest as CreatePdfSegmentRequest;
            // Stays 0 when the request is null or matches none of the three request types; the
            // transaction is still committed with nothing saved.
            var generatedPdfMessageId = 0;
            using (var session = this.SessionManager.GetSession())
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    // With an empty printinfo list, oris is null and the TryParse calls below
                    // receive null and yield 0.
                    string oris = document.printinfo.FirstOrDefault()?.p_ORIS_Code;
                    // A non-numeric value also gives 0, e.g. "3" becomes 3 but "3a" becomes 0.
                    int.TryParse(document.printinfo.FirstOrDefault()?.p_Version, out int version);
                    int.TryParse(document.printinfo.FirstOrDefault()?.p_Correction, out int correction);

                    string printDocument = this.SerializeCpDocument(document);

                    if (createPdfSegmentRequest != null)
                    {
                        // Load is used here, not Get, so the segment is not fetched at this point.
                        var segment = session.Load<Segment>(createPdfSegmentRequest.SegmentId.Id);
                        var pdfMessageSegment = new PdfMessageSegment(oris, false, version, correction, segment, printDocument);
                        session.Save(pdfMessageSegment);
                        // Read right after Save, so it depends on Save assigning the identifier.
                        generatedPdfMessageId = pdfMessageSegment.Id;
                    }

                    // These type checks are independent, not else-if; if more than one matched,
                    // the id from the last matching branch would be returned.
                    var createPdfCategoryRequest = createPdfRequest as CreatePdfCategoryRequest;
                    if (createPdfCategoryRequest != null)
                    {
                        var category = session.Load<Category>(createPdfCategoryRequest.CategoryId.Id);
                        var pdfMessageCategory = new PdfMessageCategory(oris, false, version, correction, category, printDocument);
                        session.Save(pdfMessageCategory);
                        generatedPdfMessageId = pdfMessageCategory.Id;
                    }

                    var createPdfCompetitionRequest = createPdfRequest as CreatePdfCompetitionRequest;
                    if (createPdfCompetitionRequest != null)
                    {
                        var competition = session.Load<CompetitionEvent>(createPdfCompetitionRequest.CompetitionId.Id);
                        var pdfMessageCompetition = new PdfMessageCompetition(oris, false, version, correction, competition, printDocument);
                        session.Save(pdfMessageCompetition);
                        generatedPdfMessageId = pdfMessageCompetition.Id;
                    }

                    transaction.Commit();
                }
            }

            return generatedPdfMessageId;
        }

        /// <summary>
        /// The serialize cp document.
        /// </summary>
        /// <param name="cpDocument">
        /// The cp document.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string SerializeCpDocument(CpDocument cpDocument)
        {
            var cpSerializer = new CpSerializer<CpDocument>(false);
            using (var memoryStream = new MemoryStream())
            {
                // The UTF-8 encoder is created with a byte order mark, as in the file save.
                cpSerializer.Serialize(memoryStream, cpDocument, new UTF8Encoding(true));

                memoryStream.Flush();
                // Rewinding is required; otherwise ReadToEnd starts at the end of the written data
                // and returns an empty string.
                memoryStream.Position = 0;

                // StreamReader detects the byte order mark by default, so it is consumed and not
                // included in the returned string.
                using (var streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }
}
