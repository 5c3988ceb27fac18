/*
 * Turns organisation code sets from a parsed codes document into Organization records. Detect
 * checks the header for ORGANISATION, and Deserialize stores the parsed tree in Data and returns
 * the same instance. ImportDocument then receives that instance as its document. It keeps only
 * code sets whose Type is IF and hands each one to ImportCodeSets, which reads the single English
 * entry and submits one Organization mapping. All records land in one DocumentImportResult.
 */
using System;
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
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
    public class OdfDtCodesOrganization : OdfImplementation<OdfDtCodesOrganization>, IBaseDocumentDeserializer<OdfDtCodesOrganization>
    {
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        public OdfDtCodesOrganization(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            ILoggingApplicationHandler loggingApplicationHandler,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this,
                "ORGANISATION");
        }

        /// <summary>
        /// Fills the inherited Data and returns this object, so the deserializer and the imported
        /// document are the same instance.
        /// </summary>
        public OdfDtCodesOrganization Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesOrganization document)
        {
            // The guards throw before any result exists, so a missing document, Data or
            // Competition yields no partial result.
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document, nameof(document)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data, nameof(document.Data)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)));

            var result = new DocumentImportResult(document);

            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                // The comparison is case-insensitive under the invariant culture, so "IF", "If"
                // and "if" pass, while any other Type, including null, is skipped.
                if (!string.Equals("IF", codeSet.Type, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                ImportCodeSets(codeSet, result);
            }

            return result;
        }

        private void ImportCodeSets(CodeSetType codeSet,
            IDocumentImportResult importResult)
        {
            // SingleOrDefault gives null when there is no ENG entry. With two or more ENG entries
            // it throws InvalidOperationException, which propagates out of ImportDocument.
            var codeSetLanguage = codeSet.Language
                .SingleOrDefault(p => p.Language == "ENG");

            if (codeSetLanguage == null)
            {
                return;
            }

            // Name and ShortName both take Description, and LongName takes LongDescription. MapIf
            // comes first so that a missing Name object exists before its fields are mapped.
            var mapping1 = new MappingDelegateBuilder<Organization>(Log)
                .MapString(p => p.OrganizationId, codeSet.Code)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, codeSetLanguage.Description)
                .MapString(p => p.Name.ShortName, codeSetLanguage.Description)
                .MapString(p => p.Name.LongName, codeSetLanguage.LongDescription)
                .MapUnchecked(p => p.Type = OrganizationTypeKind.OTHERAFFILIATION);

            // Unlike the participant type and phase imports, this call passes CrudState.Update
            // explicitly.
            UpdateOrDelete(mapping1, importResult, CrudState.Update);
        }
    }
}
