/*
 * Records whether a header was recognised, holding the matched document type object on success.
 */
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    /// <summary>
    /// Document detection result model
    /// </summary>
    internal class DocumentDetectionResult : IBaseDocumentDetectionResult
    {
        public bool Success { get; set; }
        public IBaseDocumentType Instance { get; private set; }

        private DocumentDetectionResult()
        {
            
        }

        public DocumentDetectionResult(IBaseDocumentType instance)
        {
            Success = true;
            Instance = instance;
        }

        /// <summary>
        /// One shared instance is returned for every failure, with Instance left null; it is built
        /// through the private constructor.
        /// </summary>
        public static DocumentDetectionResult Fail = new DocumentDetectionResult()
        {
            Success = false
        };
    }
}
