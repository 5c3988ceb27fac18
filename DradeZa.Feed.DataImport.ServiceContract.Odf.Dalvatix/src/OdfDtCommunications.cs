/*
 * Turns official communication documents into Alert records. Detection matches the document type
 * "DT_COMMUNICATION". Deserialize fills Data on this same instance, and ImportDocument then reads
 * it. Only the NOTICE and SPORT_NOTICE subtypes are imported; any other subtype produces an empty
 * result. A document with no competition items deletes an alert. Otherwise each
 * OfficialCommunicationType item is mapped to an alert update with time, place, text, signers and
 * affected areas. Both paths build the alert id as subtype-subcode, so an empty document with the
 * same pair targets the alert created by an earlier one.
 */
using System;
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
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCommunications : OdfImplementation<OdfDtCommunications>, IBaseDocumentDeserializer<OdfDtCommunications>
    {
        /// <summary>
        /// Used only when a decision names a unit, to turn that unit into the alert's tournament
        /// node id.
        /// </summary>
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;

        public OdfDtCommunications(IPublisherManager publisherManager,
                                   IMessageValidator messageValidator,
                                   ITournamentNodeIdBuilder tournamentNodeIdBuilder,
                                   IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) : base(publisherManager,
                                                                                                                                               messageValidator,
                                                                                                                                               odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Unlike the code-set imports, this one is detected by document type rather than by a
            // code set name.
            return DetectOdfDocumentType(header, this, "DT_COMMUNICATION");
        }

        public OdfDtCommunications Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCommunications document)
        {
            Ensure.That(document).IsNotNull();
            Ensure.That(document.Data).IsNotNull();
            Ensure.That(document.Data.Root.Competition).IsNotNull();

            var importResult = new DocumentImportResult(document);

            // The subtype is compared case-insensitively. A null subtype becomes the empty string,
            // matches neither value, and so returns an empty result.
            if (!new[] { "NOTICE", "SPORT_NOTICE" }.Any(p => p.Equals(document.Data.Root.DocumentSubType ?? string.Empty, StringComparison.OrdinalIgnoreCase)))
            {
                return importResult;
            }

           
            // A null or empty item list is treated as a withdrawal. For example, subtype NOTICE
            // with subcode 12 deletes the alert "NOTICE-12". A null subcode gives "NOTICE-".
            if (document.Data.Root.Competition._Items.AsEmptyInsteadOfNull().Count == 0)
            {
                var delegateBuilder = new MappingDelegateBuilder<Alert>(Log);
                var id = $"{document.Data.Root.DocumentSubType}-{document.Data.Root.DocumentSubcode}";
                delegateBuilder.MapString(p => p.AlertId, id);

                UpdateOrDelete(delegateBuilder,
                    importResult,
                    CrudState.Delete);

            }
            else
            {
                // OfType silently skips items that are not OfficialCommunicationType, where a
                // plain cast in the foreach would throw.
                foreach (var codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull().OfType<OfficialCommunicationType>())
                {
                    Import(codeSet, document.Data.Root, importResult, CrudState.Update);
                }
            }

            return importResult;
        }

        private void Import(OfficialCommunicationType codeSet, BodyType bodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            // Same id format as the delete branch, so updates and deletes address the same alert.
            var id = $"{bodyType.DocumentSubType}-{bodyType.DocumentSubcode}";
            // Takes the first three characters of Source. A null Source gives just "Venue.", and a
            // Source shorter than three characters makes Substring throw
            // ArgumentOutOfRangeException.
            var place = $"Venue.{bodyType.Source?.Substring(0, 3)}";

            var delegateBuilder = new MappingDelegateBuilder<Alert>(Log);
            delegateBuilder.MapString(p => p.AlertId,
                                    id)
                           .MapUnchecked(p => p.Type = AlertTypeKind.COMMUNICATION)
                           .MapUnchecked(p =>
                           {
                               // ValidFrom is the document date plus its time of day. For example,
                               // a date at midnight plus a time of 14:30 gives 14:30 that day.
                               // With no time the date is used alone, and with no date ValidFrom
                               // ends up null.
                               var date = bodyType.Date.ToDateTime();
                               var time = bodyType.Time.ToTimeSpan();

                               if (time != null)
                               {
                                   date = date?.Add(time.Value);
                               }

                               p.ValidFrom = date?.ToBaseDateTimeTransport();
                           })
                           .MapString(p => p.Place,
                                      place)
                           .MapString(p => p.Description,
                                      codeSet.Decision?.Details ?? string.Empty)
                           .MapString(p => p.AlertCode,
                                      codeSet.Decision?.ItemNum ?? string.Empty)
                            .MapListBaseExtension(p => p.Details,
                                                BaseCode.Parse("SUMMARY"),
                                                BaseType.Null(),
                                                BaseUnit.Null(),
                                                BaseValue.Parse(codeSet.Decision?.Summary))
                            .MapListBaseExtension(p => p.Details,
                                                BaseCode.Parse("SUBTITLE"),
                                                BaseType.Null(),
                                                BaseUnit.Null(),
                                                BaseValue.Parse(codeSet.Decision?.Subtitle))
                            .MapListBaseExtension(p => p.Details,
                                                BaseCode.Parse("ISSUEDBY"),
                                                BaseType.Null(),
                                                BaseUnit.Null(),
                                                BaseValue.Parse(codeSet.Decision?.IssuedBy));
            // Adds one SIGNEDBY detail per signer, in document order. Pos is the signer's order,
            // Value is the family name, a space, then the given name, Value2 is the function, and
            // ParticipantId is the signer's code. A new BaseExtension is created on each pass, so
            // each lambda adds its own signer.
            if (codeSet.Decision?.SignedBy != null)
            {
                foreach (var s in codeSet.Decision.SignedBy)
                {
                    var order = s.Order;
                    var name = s.FamilyName + " " + s.GivenName;
                    var function = s.Function;
                    var participant = s.Code;
                    BaseExtension baseValue = new BaseExtension { Code = "SIGNEDBY", Pos = order, Value = name, Value2=function, ParticipantId = participant };
                    delegateBuilder.MapUnchecked(p => p.Details.Add(baseValue));
                }
            }

            // TournamentNodeId is mapped only when the decision names a unit, using the current
            // Event and null as the third argument.
            if (codeSet.Decision?.Unit != null)
            {
                delegateBuilder.MapString(p => p.TournamentNodeId,
                    _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Decision.Unit,Event, null));
            }

            // Each affects flag that has a value becomes a detail with Type "AFFECTS" and the
            // flag's ToString text. The three blocks use the codes OTHER, RESULT and SCHEDULE, and
            // an absent flag adds nothing.
            if (codeSet.Decision != null)
            {
                if (codeSet.Decision.AffectsOTH.HasValue)
                {
                    BaseExtension baseValue = new BaseExtension { Code = "OTHER", Type = "AFFECTS", Value = codeSet.Decision.AffectsOTH.Value.ToString() };
                    delegateBuilder.MapUnchecked(p => p.Details.Add(baseValue));
                }
            }

            if (codeSet.Decision != null)
            {
                if (codeSet.Decision.AffectsRES.HasValue)
                {
                    BaseExtension baseValue = new BaseExtension { Code = "RESULT", Type = "AFFECTS", Value = codeSet.Decision.AffectsRES.Value.ToString() };
                    delegateBuilder.MapUnchecked(p => p.Details.Add(baseValue));
                }
            }

            if (codeSet.Decision != null)
            {
                if (codeSet.Decision.AffectsSCH.HasValue)
                {
                    BaseExtension baseValue = new BaseExtension { Code = "SCHEDULE", Type = "AFFECTS", Value = codeSet.Decision.AffectsSCH.Value.ToString() };
                    delegateBuilder.MapUnchecked(p => p.Details.Add(baseValue));
                }
            }

            // Submits all collected mappings with the passed crud state, which is always Update
            // from ImportDocument.
            UpdateOrDelete(delegateBuilder,
                importResult,
                crudState);
        }
    }
}
