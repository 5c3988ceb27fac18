/*
 * Imports sport code sets from an ODF codes document as Sport records, each with a formatted name
 * and, where known, an owning organization. Detect recognises the document by its SPORT key,
 * Deserialize keeps the parsed content in Data on this instance, and ImportDocument walks the
 * competition's code-set items. For each English entry, ImportCodeSets looks up the sport code in
 * a fixed relation table built in the constructor. It then maps identifier, names and organization
 * into a builder handed to UpdateOrDelete with the Update state.
 */
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using System.Collections.Generic;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesSport : OdfImplementation<OdfDtCodesSport>, IBaseDocumentDeserializer<OdfDtCodesSport>
    {
        /// <summary>
        /// A fixed table pairing an organization code with a sport code, built once per instance.
        /// Each sport code appears only once, while some organizations own several sports; for
        /// example, SKI and NEV share one organization.
        /// </summary>
        private readonly List<OrganizationSportRelation> _organizationSportRelation;

        /// <summary>
        /// Initializes a new instance of the <see cref="OdfDtCodesSport"/> class.
        /// </summary>
        /// <param name="publisherManager">An instance of <see cref="IPublisherManager"/>.</param>
        /// <param name="messageValidator">An instance of <see cref="IMessageValidator"/>.</param>
        /// <param name="odfDeserializer">An instance of <see cref="IOdfDeserializer"/>.</param>
        /// <param name="eventContext">An instance of <see cref="IEventContext"/>.</param>
        /// <param name="loggingApplicationHandler">An instance of <see cref="ILoggingApplicationHandler"/>.</param>
        public OdfDtCodesSport(IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // Prefixed codes such as pATH and pJUD are separate entries from ATH and JUD, each
            // with its own organization. A sport missing from this table still imports, only
            // without an organization mapping.
            _organizationSportRelation = new List<OrganizationSportRelation>()
            {
                new OrganizationSportRelation("FIBA", "BSK"),
                new OrganizationSportRelation("FIG", "GYM"),
                new OrganizationSportRelation("FINA", "AQU"),
                new OrganizationSportRelation("FIS", "SKI"),
                new OrganizationSportRelation("FIVB", "VOL"),
                new OrganizationSportRelation("IBSF", "BSN"),
                new OrganizationSportRelation("ICF", "CAS"),
                new OrganizationSportRelation("ISU", "SKT"),
                new OrganizationSportRelation("UCI", "CYC"),
                new OrganizationSportRelation("IBU", "BTH"),
                new OrganizationSportRelation("WCF", "CUR"),
                new OrganizationSportRelation("IIHF", "IHO"),
                new OrganizationSportRelation("FIL", "LUG"),
                new OrganizationSportRelation("FIS", "NEV"),
                new OrganizationSportRelation("IFAF", "AFB"),
                new OrganizationSportRelation("WA", "ARC"),
                new OrganizationSportRelation("WA-ATH", "ATH"),
                new OrganizationSportRelation("BWF", "BDM"),
                new OrganizationSportRelation("WBSC", "BSB"),
                new OrganizationSportRelation("WB", "BOX"),
                new OrganizationSportRelation("ICC", "CKT"),
                new OrganizationSportRelation("WDSF", "DAN"),
                new OrganizationSportRelation("FEI", "EQU"),
                new OrganizationSportRelation("FIE", "FEN"),
                new OrganizationSportRelation("FIFA", "FBL"),
                new OrganizationSportRelation("IGF", "GLF"),
                new OrganizationSportRelation("IHF", "HBL"),
                new OrganizationSportRelation("FIH", "HOC"),
                new OrganizationSportRelation("IJF", "JUD"),
                new OrganizationSportRelation("WL", "LAX"),
                new OrganizationSportRelation("UIPM", "MPN"),
                new OrganizationSportRelation("WR", "ROW"),
                new OrganizationSportRelation("WR-RUG", "RUG"),
                new OrganizationSportRelation("WS", "SAL"),
                new OrganizationSportRelation("ISSF", "SHO"),
                new OrganizationSportRelation("WS-SKB", "SKS"),
                new OrganizationSportRelation("IFSC", "CLB"),
                new OrganizationSportRelation("WS-SQU", "SQU"),
                new OrganizationSportRelation("ISA", "SRF"),
                new OrganizationSportRelation("ITTF", "TTE"),
                new OrganizationSportRelation("WT", "TKW"),
                new OrganizationSportRelation("ITF", "TEN"),
                new OrganizationSportRelation("WT-TRI", "TRI"),
                new OrganizationSportRelation("IWF", "WLF"),
                new OrganizationSportRelation("UWW", "WRS"),
                new OrganizationSportRelation("IWUF", "WUS"),
                new OrganizationSportRelation("ISMF", "SMT"),
                new OrganizationSportRelation("WPA", "pATH"),
                new OrganizationSportRelation("IBSA", "FBB"),
                new OrganizationSportRelation("WB", "BOC"),
                new OrganizationSportRelation("IBSA", "GBL"),
                new OrganizationSportRelation("IBSA", "pJUD"),
                new OrganizationSportRelation("WPPO", "PWL"),
                new OrganizationSportRelation("WSPS", "pSHO"),
                new OrganizationSportRelation("WPV", "pVOL"),
                new OrganizationSportRelation("WPS", "pSWM"),
                new OrganizationSportRelation("IMBF", "WBK"),
                new OrganizationSportRelation("WAS", "WFE"),
                new OrganizationSportRelation("IWRF", "WRU"),
                new OrganizationSportRelation("ITF", "WTE"),
                new OrganizationSportRelation("WPIH", "pIHO"),
            };
        }

        /// <inheritdoc/>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // SPORT is the key that distinguishes this importer from the other code importers that
            // share DetectOdfCodes.
            return DetectOdfCodes(header, this, "SPORT");
        }

        /// <inheritdoc/>
        public OdfDtCodesSport Deserialize(Stream documentData)
        {
            // The parsed content stays on this instance, which is then the document passed to
            // ImportDocument.
            Data = DeserializeData(documentData);

            return this;
        }

        /// <inheritdoc/>
        public override IDocumentImportResult ImportDocument(OdfDtCodesSport document)
        {
            // The guards run before any write. Each throws on a null document, missing Data or a
            // missing competition.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var documentImportResult = new DocumentImportResult(document);

            // The explicit CodeSetType cast throws on an item of another type, after earlier code
            // sets have already been passed to UpdateOrDelete.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, documentImportResult);
            }

            return documentImportResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // Code sets with no English entry are skipped, and more than one ENG entry makes
            // SingleOrDefault throw.
            var language = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (language == null) return;

            var entityBuilder = new MappingDelegateBuilder<Sport>(Log);

            // The organization is looked up by the code set's sport code before mapping; a null
            // result is handled further down.
            var org = _organizationSportRelation.GetOrganization(codeSet.Code);

            // MapIf creates the BaseFormattedName first when the entity has none, so the
            // Name.Name, ShortName and LongName mappings that follow have an object to write into;
            // reordering them would target a null Name. Short and long names fall back to the
            // description when blank. For example, Description 'Archery' with ShortDescription ' '
            // and an empty LongDescription gives all three names 'Archery'.
            entityBuilder
                .MapString(p => p.SportId, codeSet.Code)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, language.Description)
                .MapString(p => p.Name.ShortName, string.IsNullOrWhiteSpace(language.ShortDescription) ? language.Description : language.ShortDescription)
                .MapString(p => p.Name.LongName, string.IsNullOrWhiteSpace(language.LongDescription) ? language.Description : language.LongDescription);

            // OrganizationId is mapped only for sports found in the relation table, so an unlisted
            // code leaves the builder without any organization assignment.
            if (org != null)
            {
                entityBuilder.MapString(p => p.OrganizationId, org);
            }

            // The finished builder carries the identifier, names and any organization, and it goes
            // to the base with the Update state.
            UpdateOrDelete(entityBuilder, importResult, CrudState.Update);
        }
    }
}
