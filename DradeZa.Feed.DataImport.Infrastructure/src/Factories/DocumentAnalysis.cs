/*
 * Identifies a document by letting every registered detector look at its file name and the first
 * bytes of its content, and prefers a sport-specific importer over a generic one. The stream must
 * be at position zero, readable, seekable and longer than 256 bytes. It is rewound after this peek
 * so that a deserializer can read it from the start.
 */
using System.IO;
using System.Linq;
using System.Text;
using EnsureThat;
using SimpleInjector;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Infrastructure.Factories
{
    public class DocumentAnalysis : IBaseDocumentAnalysis
    {
        private readonly Container _container;

        public DocumentAnalysis(Container container)
        {
            Ensure.That(container, "container").IsNotNull();

            _container = container;
        }

        public IBaseDocumentType DetectDocumentType(string fileName, Stream documentData)
        {
            Ensure.That(documentData, "documentData").IsNotNull();
            Ensure.That(documentData.Position, "Position").Is(0);
            Ensure.That(documentData.Length, "Length").IsGt(256);
            Ensure.That(documentData.CanRead, "CanRead").IsTrue();
            Ensure.That(documentData.CanSeek, "CanSeek").IsTrue();

            var buffer = new byte[2048];
            // A single Read can return fewer than 2048 bytes, so only numberOfReadBytes are
            // decoded.
            var numberOfReadBytes = documentData.Read(buffer, 0, buffer.Length);

            // reset stream to be readable for actual deserializer again
            documentData.Seek(0, SeekOrigin.Begin);

            var header = Encoding.Default.GetString(buffer, 0, numberOfReadBytes);
            // Only detectors with a successful result contribute their instance, and OfType keeps
            // only instances that are also IBaseDocumentImporter.
            var validImporters = _container.GetAllInstances<IBaseDocumentDetector>()
                .Select(d => d.Detect(fileName, header))
                .Where(r => r.Success)
                .Select(d => d.Instance)
                .OfType<IBaseDocumentImporter>()
                .ToList();

            // Returns null when no importer matched. Among several, the first sport-specific one
            // in the container's enumeration order wins.
            return validImporters.FirstOrDefault(d => d.IsSportSpecific) as IBaseDocumentType
                ?? validImporters.FirstOrDefault(d => !d.IsSportSpecific) as IBaseDocumentType;
        }
    }
}
