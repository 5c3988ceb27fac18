/*
 * Imports NOC or NPC code sets as organisation records, one per code with an English entry. Detect
 * accepts either code set name. ImportDocument hands each code set to ImportCodeSets together with
 * the document subtype. ImportCodeSets uses the subtype to choose the organisation type, and it
 * maps names, continent, country and biography extensions before a create-or-update through
 * UpdateOrDelete. Every record from one import shares a single DocumentImportResult.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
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
    public class OdfDtCodesNoc : OdfImplementation<OdfDtCodesNoc>, IBaseDocumentDeserializer<OdfDtCodesNoc>
    {
        public OdfDtCodesNoc(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Both NOC and NPC are passed, so one handler covers the two code sets and tells them
            // apart later by DocumentSubType.
            return DetectOdfCodes(header, this, "NOC", "NPC");
        }

        public OdfDtCodesNoc Deserialize(Stream documentData)
        {
            // Data is stored on this instance, and the instance itself is returned, so the object
            // later given to ImportDocument carries its own parsed content.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesNoc document)
        {
            // These guards throw when the document, its data or the competition element is null,
            // before any record is written.
            EnsureThat.Ensure.That(document, nameof(document)).IsNotNull();
            EnsureThat.Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            EnsureThat.Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            // Processing document start
            DocumentImportResult importResult = new(document);
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                // The same subtype string goes with every code set, so all organisations in one
                // document receive the same type.
                ImportCodeSets(codeSet, importResult, document.Data.Root.DocumentSubType);
            }
            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult, string documentSubType)
        {
            // SingleOrDefault gives null when there is no ENG entry and throws when there are two
            // or more. Code sets without English text write no organisation.
            CodeSetLanguageType lang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (lang == null) return;

            MappingDelegateBuilder<DradeZa.Feed.ServiceContract.Organization> collection = new(Log);
            // Name is created by the MapIf step before its parts are set. ShortName receives the
            // same Description as Name. The type is NPC only when the subtype is exactly "NPC",
            // compared with case, and otherwise it is NOC. IsHistoric tests the Note against "H"
            // ignoring case, so "h" also counts.
            collection
                .MapString(c => c.OrganizationId, codeSet.Code)
                .MapString(p => p.Continent, codeSet.Continent)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, lang.Description)
                .MapString(p => p.Name.ShortName, lang.Description)
                .MapString(p => p.Name.LongName, lang.LongDescription)
                .MapUnchecked(p => p.IsHistoric = "H".Equals(codeSet.Note, StringComparison.InvariantCultureIgnoreCase))
                .MapUnchecked(p => p.Type = documentSubType == "NPC" ? OrganizationTypeKind.NPC : OrganizationTypeKind.NOC)
                .MapString(p => p.CountryId, codeSet.Country);
            // This pattern match is case-sensitive and exact. Note "NP" adds a PARTICIPATION entry
            // of NP, while "np" or "H" adds none. Because "H" and "P"/"NP" differ, a historic
            // organisation never carries a participation entry.
            if (codeSet.Note is "P" or "NP")
            {
                collection.MapListBaseExtension(p => p.Biographies, BaseCode.Parse("PARTICIPATION"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Note));
            }
            // The MEDAL entry is mapped for every code set, whatever the value of Medal.
            collection.MapListBaseExtension(p => p.Biographies, BaseCode.Parse("MEDAL"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Medal));
            // The marching order is the one biography entry typed CEREMONY, and it is also mapped
            // for every code set.
            collection.MapListBaseExtension(p => p.Biographies, BaseCode.Parse("MARCHING_ORDER"), BaseType.Parse("CEREMONY"), BaseUnit.Null(), BaseValue.Parse(codeSet.Order));
            // All conditional entries are added before this call, so they are part of the single
            // create-or-update for the organisation.
            UpdateOrDelete(collection, importResult, CrudState.CreateOrUpdate);
        }
    }
}
