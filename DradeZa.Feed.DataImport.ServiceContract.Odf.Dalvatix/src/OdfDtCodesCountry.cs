/*
 * Imports a country code document into Country records. Detect claims a header by its code list
 * name, Deserialize parses the stream into the instance's Data and returns the instance, and
 * ImportDocument then reads that Data and adds one CreateOrUpdate entry per code set to a single
 * result. Deserialize must run before ImportDocument, since the import checks that Data is not
 * null.
 */
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// Importer for the country code list; each entry becomes a Country keyed by its code.
    /// </summary>
    public class OdfDtCodesCountry : OdfImplementation<OdfDtCodesCountry>, IBaseDocumentDeserializer<OdfDtCodesCountry>
    {
        public OdfDtCodesCountry(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // The header is matched against the COUNTRY code list, so headers for other code lists
            // are left to other importers.
            return DetectOdfCodes(header, this, "COUNTRY");
        }

        public OdfDtCodesCountry Deserialize(Stream documentData)
        {
            // Data stays on this instance and is not copied, so a second Deserialize call replaces
            // what an earlier one parsed.
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesCountry document)
        {
            // These checks run in order, so a null document is reported before its Data or
            // Competition is read.
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            // Unlike the competition format importer, no parent type is registered, so an empty
            // document yields an empty result.
            var importResult = new DocumentImportResult(document);

            // Code sets are imported in document order, each adding its own entry to the same
            // result.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, importResult);
            }

            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // SingleOrDefault throws on a duplicate ENG entry; codes without English text are not
            // imported.
            var languageData = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

            if (languageData == null)
                return;

            // Name is created only when missing, so the three name fields below have an object to
            // write into. For example, a code with ENG Description "A" and LongDescription "B"
            // gets ShortName "A", Name "A" and LongName "B".
            var mapping = new MappingDelegateBuilder<Country>(Log)
                .MapString(p => p.CountryId, codeSet.Code)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.ShortName, languageData.Description)
                .MapString(p => p.Name.Name, languageData.Description)
                .MapString(p => p.Name.LongName, languageData.LongDescription);

            // Each code is always sent as CreateOrUpdate, even if an earlier code set in the same
            // document had the same code.
            UpdateOrDelete(mapping, importResult, CrudState.CreateOrUpdate);
        }
    }
}
