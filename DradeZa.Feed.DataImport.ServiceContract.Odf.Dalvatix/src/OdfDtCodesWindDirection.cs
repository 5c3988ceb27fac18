/*
 * Recognises wind-direction code documents by their header, reads the stream into Data, and
 * imports each code set under the competition as a WindDirection record. Deserialize fills Data on
 * this same instance and returns it. ImportDocument then reads that Data, so Deserialize has to
 * run first. Each code set becomes one mapping built from its code and its English description.
 * Every mapping is sent as an update, so this import never deletes wind directions.
 */
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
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
    public class OdfDtCodesWindDirection : OdfImplementation<OdfDtCodesWindDirection>, IBaseDocumentDeserializer<OdfDtCodesWindDirection>
    {
        public OdfDtCodesWindDirection(IPublisherManager publisherManager,
                                       IMessageValidator messageValidator, 
                                       IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) : base(publisherManager,
                                                                                                                                                                  messageValidator,
                                                                                                                                                                  odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Passes this instance and the code set name "WIND_DIRECTION" to the shared base
            // detection helper.
            return DetectOdfCodes(header, this, "WIND_DIRECTION");
        }

        public OdfDtCodesWindDirection Deserialize(Stream documentData)
        {
            // The deserialized content is stored on this object, which is then returned, so the
            // deserializer and the imported document are the same instance.
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesWindDirection document)
        {
            Ensure.That(document).IsNotNull();
            Ensure.That(document.Data).IsNotNull();
            Ensure.That(document.Data.Root.Competition).IsNotNull();

            var importResult = new DocumentImportResult(document);
            // AsEmptyInsteadOfNull makes a null item list import nothing. The foreach casts each
            // item to CodeSetType, so an item of any other type throws InvalidCastException.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, importResult);
            }

            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // SingleOrDefault throws if a code set has more than one "ENG" entry. A code set with
            // no English entry is skipped without producing any mapping.
            var codeAndDescription = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

            if (codeAndDescription == null)
            {
                return;
            }

            // The code becomes WindDirectionId and the English text becomes Description.
            var delegateBuilder = new MappingDelegateBuilder<WindDirection>(Log);
            delegateBuilder.MapString(p => p.WindDirectionId,
                                      codeSet.Code)
                           .MapString(p => p.Description,
                                      codeAndDescription.Description);

            UpdateOrDelete(delegateBuilder,
                           importResult,
                           CrudState.Update);
        }
    }
}
