/*
 * Shared base for document types that recognise ODF headers. Both detection methods inspect a
 * header string and return either a success result carrying the caller's document type object or
 * the one shared failed result. The deserializer is fixed at construction, while the exception
 * collector stays null until RegisterExceptionCollector is called.
 */
using EnsureThat;
using DradeZa.Feed.DataImport.Infrastructure.Exceptions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using System;
using System.Linq;

namespace DradeZa.Feed.DataImport.Infrastructure.Implementation
{
    public abstract class CommonBase
    {
        protected IOdfDeserializer OdfDeserializer;
        protected ExceptionCollector ExceptionCollector;

        protected CommonBase(
            IOdfDeserializer odfDeserializer)
        {

            // Construction fails for a null deserializer, so derived code can use OdfDeserializer
            // without a null check.
            Ensure.That(odfDeserializer, nameof(odfDeserializer)).IsNotNull();
            OdfDeserializer = odfDeserializer;
        }

        /// <summary>
        /// Succeeds only when the header has an XML declaration, an OdfBody root, a document type
        /// of exactly DT_CODES (case-sensitive) and a subtype matching one of subTypes ignoring
        /// case. An empty subTypes list always fails.
        /// </summary>
        public IBaseDocumentDetectionResult DetectOdfCodes(
        string header,
        IBaseDocumentType thisObject,
        params string[] subTypes)
        {
            if (string.IsNullOrEmpty(header))
            {
                return DocumentDetectionResult.Fail;
            }

            // xml declared and root tag
            if (!header.Contains("<?xml") || !header.Contains("<OdfBody"))
            {
                return DocumentDetectionResult.Fail;
            }

            // document type recognition
            var documentType = header.GetDocumentType() ?? string.Empty;
            if (!documentType.Equals("DT_CODES"))
            {
                return DocumentDetectionResult.Fail;
            }

            // document sub type recognition
            var documentSubtype = header.GetDocumentSubType() ?? string.Empty;

            if (subTypes.Any(p => p.Equals(documentSubtype, StringComparison.InvariantCultureIgnoreCase)))
            {
                return new DocumentDetectionResult(thisObject);
            }

            return DocumentDetectionResult.Fail;
        }

        public IBaseDocumentDetectionResult DetectOdfDocumentType(
            string header, IBaseDocumentType thisObject,
            params string[] types)
        {
            if (string.IsNullOrEmpty(header))
            {
                return DocumentDetectionResult.Fail;
            }

            // root tag
            if (!header.Contains("<OdfBody"))
            {
                return DocumentDetectionResult.Fail;
            }

            // document type recognition
            var documentType = header.GetDocumentType() ?? string.Empty;
            var documentSubType = header.GetDocumentSubType() ?? string.Empty;

            if (types.Any(p => p.Equals(documentType, StringComparison.InvariantCultureIgnoreCase)))
            {
                // This comparison is case-sensitive, so any matched type other than exact DT_CODES
                // is accepted without a subtype check.
                if (!documentType.Equals("DT_CODES")) // It is not DT_CODES, so it is valid and can be detected!
                {
                    return new DocumentDetectionResult(thisObject);
                }

                // For DT_CODES the subtype must be non-empty and also appear in types. For
                // example, types (DT_CODES, SPORT) with subtype Sport succeeds, but a header
                // without a subtype fails.
                if (!string.IsNullOrEmpty(documentSubType) && types.Any(p => p.Equals(documentSubType, StringComparison.InvariantCultureIgnoreCase))) // It is DT_CODES, and a subtype is specified, but not empty and matching.
                {
                    return new DocumentDetectionResult(thisObject);
                }
            }

            return DocumentDetectionResult.Fail;
        }

        public void RegisterExceptionCollector(ExceptionCollector exceptionCollector)
        {
            ExceptionCollector = exceptionCollector;
        }
    }
}
