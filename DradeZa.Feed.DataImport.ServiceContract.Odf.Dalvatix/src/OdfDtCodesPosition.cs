/*
 * Imports a POSITION code list by publishing one registration role per code set. Detect claims the
 * document by its header, Deserialize fills Data from the stream and returns the same instance,
 * and ImportDocument then walks the competition's code sets. ImportDocument reads Data, so
 * Deserialize must run first. Each role takes the set code as its id, the English description as
 * its name, the POSITION type and the set order as an ORDER detail.
 */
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
using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.IO;
using System.Linq;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// Imports position codes as official registration roles, one per code set with an English
    /// description.
    /// </summary>
    public class OdfDtCodesPosition : OdfImplementation<OdfDtCodesPosition>, IBaseDocumentDeserializer<OdfDtCodesPosition>
    {
        #region Constructors

        public OdfDtCodesPosition(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        { }
        #endregion

        #region Interface Implementation

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // The document is claimed only when its header names the POSITION code list; the other
            // code list importers call the same helper with their own names.
            return DetectOdfCodes(header, this, "POSITION");
        }

        public OdfDtCodesPosition Deserialize(Stream documentData)
        {
            // Data is stored on this instance and the instance itself is returned, so the caller
            // gets back the object that now holds the parsed document.
            Data = DeserializeData(documentData);
            return this;
        }
        #endregion

        #region Implementation

        public override IDocumentImportResult ImportDocument(OdfDtCodesPosition document)
        {
            EnsureArg.IsNotNull(document, nameof(document));
            EnsureArg.IsNotNull(document.Data, nameof(document.Data));
            // Only the root competition must exist; an absent item list yields an empty result
            // with nothing published.
            EnsureArg.IsNotNull(document.Data.Root.Competition, nameof(document.Data.Root.Competition));

            // This result collects every role published by the loop, and it stays empty when the
            // item list is null.
            var importResult = new DocumentImportResult(document);

            foreach (CodeSetType item in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(item, importResult);
            }

            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // More than one ENG language entry makes SingleOrDefault throw and stops the import of
            // the remaining sets.
            var codeSetLanguage = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            // A set with no English entry is skipped on its own, and the loop goes on with the
            // next set.
            if (codeSetLanguage == null)
                return;

            var registrationRole = new MappingDelegateBuilder<RegistrationRole>(Log);
            // The order value goes through BaseValue.Parse as given, without the int parse that
            // the record importer applies.
            registrationRole.MapString(p => p.RegistrationRoleId, codeSet.Code)
                .MapUnchecked(p => p.TypeId = RegistrationRoleTypeIdKind.POSITION)
                .MapString(p => p.Name, codeSetLanguage.Description)
                .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("ORDER"), BaseValue.Parse(codeSet.Order));

            // Each role is published as CreateOrUpdate, keyed by the set code.
            UpdateOrDelete(registrationRole, importResult, CrudState.CreateOrUpdate);
        }
        #endregion
    }
}
