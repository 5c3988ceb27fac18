/*
 * Turns DT_ALERT documents into Alert records. After Detect matches the header and Deserialize
 * fills Data, ImportDocument accepts only the RESULTS and TICKER subtypes. A competition with no
 * items deletes the alert identified by the document's type and subcode. Otherwise every item is
 * mapped through Import with CreateOrUpdate. GetAlertType and GetAlertId derive the alert kind and
 * key from the document body alone, so the delete path and the create path address the same
 * AlertId.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtAlert : OdfImplementation<OdfDtAlert>, IBaseDocumentDeserializer<OdfDtAlert>
    {
        /// <summary>
        /// Used only in Import, to derive TournamentNodeId from the document code and the current
        /// event.
        /// </summary>
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;


        public OdfDtAlert(IPublisherManager publisherManager, IMessageValidator messageValidator,
            ITournamentNodeIdBuilder tournamentNodeIdBuilder,
            IOdfDeserializer odfDeserializer, 
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfDocumentType(header, this, new[] {"DT_ALERT"});
        }

        public OdfDtAlert Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtAlert document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var importResult = new DocumentImportResult(document);

            // Case is ignored here, and a null subtype is compared as an empty string and
            // rejected.
            var imports = new[] {"RESULTS", "TICKER"};
            if (!imports.Any(p =>
                    p.Equals(document.Data.Root.DocumentSubType ?? string.Empty, StringComparison.OrdinalIgnoreCase)))
                return importResult;

            // An empty or null item list maps only the key and submits a Delete.
            if (document.Data.Root.Competition._Items.AsEmptyInsteadOfNull().Count == 0)
            {
                var mdb = new MappingDelegateBuilder<Alert>(Log);

                var type = GetAlertType(document.Data.Root);
                var alertId = GetAlertId(document.Data.Root, type);
                mdb.MapString(p => p.AlertId, alertId);

                UpdateOrDelete(mdb, importResult, CrudState.Delete);
            }
            else
            {
                // The cast requires each item to implement ICMSDocumentType. Because the id
                // depends only on the body, several items all target the same AlertId.
                foreach (ICMSDocumentType item in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
                    Import(item, document.Data.Root, importResult, CrudState.CreateOrUpdate);
            }

            return importResult;
        }

        private void Import(ICMSDocumentType codeSet, BodyType bodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            var type = GetAlertType(bodyType);
            var alertId = GetAlertId(bodyType, type);
            // When Source is set it needs at least three characters for Substring. For example,
            // "ABC123" gives "Venue.ABC", while a null Source gives just "Venue.".
            var place = "Venue." + bodyType.Source?.Substring(0,3);

            var mdb = new MappingDelegateBuilder<Alert>(Log);
            mdb
                .MapString(p => p.AlertId, alertId)
                .MapUnchecked(p => p.Type = type)
                .MapUnchecked(p =>
                {
                    // A missing date leaves ValidFrom null even when a time is present, and a
                    // missing time keeps the date on its own.
                    var dateTime = bodyType.Date.ToDateTime();
                    var timeSpan = bodyType.Time.ToTimeSpan();

                    // concat time of day to date
                    if (timeSpan.HasValue)
                        dateTime = dateTime?.Add(timeSpan.Value);

                    p.ValidFrom = dateTime?.ToBaseDateTimeTransport();
                })
                .MapString(p => p.Place, place)
                .MapString(p => p.Description, codeSet.Message);
            // An empty or null code leaves AlertCode out of the mapping rather than mapping an
            // empty string.
            if (!string.IsNullOrEmpty(codeSet.Code))
                mdb.MapString(p => p.AlertCode, codeSet.Code);
            // The node id comes from the document code together with the Event of the shared event
            // context.
            mdb.MapString(p => p.TournamentNodeId, _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(bodyType.DocumentCode, Event));

            UpdateOrDelete(mdb, importResult, crudState);
        }

        private static string GetAlertId(BodyType bodyType, AlertTypeKind type)
        {
            // Joins the kind name and the subcode with a dash; for example, TICKER with subcode
            // "X1" gives "TICKER-X1".
            return Enum.GetName(typeof(AlertTypeKind), type) + "-" + bodyType.DocumentSubcode;
        }

        private static AlertTypeKind GetAlertType(BodyType bodyType)
        {
            AlertTypeKind result;
            
            // TICKER is matched without regard to case. Any other value must name an AlertTypeKind
            // member exactly, because this TryParse overload is case-sensitive. A null subtype or
            // one that fails to parse becomes CUSTOM.
            if (bodyType.DocumentSubType?.Equals("TICKER", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                result = AlertTypeKind.TICKER;
            }
            else if (!Enum.TryParse(bodyType.DocumentSubType, out result))
            {
                result = AlertTypeKind.CUSTOM;
            }

            return result;
        }
    }
}
