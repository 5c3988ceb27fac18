/*
 * Imports team entries from an ODF participant document. Detection accepts the plain and _UPDATE
 * team document types. Deserialize stores the parsed tree in the inherited Data property and
 * returns the same instance. ImportDocument then walks the competition items, and for each one
 * submits a Team, a Participant and a Registration. All three are keyed by the item's Code and
 * sent through UpdateOrDelete with one CRUD state taken from the item's status. The status code
 * also drives the team's IsCurrent flag and the participant status.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtParticTeams : OdfImplementation<OdfDtParticTeams>, IBaseDocumentDeserializer<OdfDtParticTeams>
    {
        public OdfDtParticTeams(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfDocumentType(header, this, new[] {"DT_PARTIC_TEAMS", "DT_PARTIC_TEAMS_UPDATE"});
        }

        public OdfDtParticTeams Deserialize(Stream documentData)
        {
            // ImportDocument throws when Data is null, so this must run first.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtParticTeams document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var importResult = new DocumentImportResult(document);

            // Each item is cast explicitly to TeamType, so an item of another runtime type would
            // throw InvalidCastException.
            foreach (TeamType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                // Exact "NPR" deletes the team, the participant and the registration alike; every
                // other status, null included, creates or updates them.
                var crudState = codeSet.Status == "NPR" ? CrudState.Delete : CrudState.CreateOrUpdate;
                ImportOrDeleteTeam(codeSet, document.Data.Root, importResult, crudState);
            }
            return importResult;
        }

        /// <summary>
        /// bodyType supplies the document code used for the registration's tournament node.
        /// </summary>
        private void ImportOrDeleteTeam(TeamType codeSet, BodyType bodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            // Team
            var mappingTeam = new MappingDelegateBuilder<Team>(Log);
            // Name and LongName both take Name in the plain and print names, while the TV name
            // writes TVTeamName into all three fields; each MapIf creates a container before its
            // fields are mapped.
            mappingTeam
                .MapString(p => p.TeamId, codeSet.Code)
                .MapString(p => p.TeamType, codeSet.TeamTypeAttribute)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, codeSet.Name)
                .MapString(p => p.Name.ShortName, codeSet.ShortName)
                .MapString(p => p.Name.LongName, codeSet.Name)
                .MapIf(p => p.FormattedName == null, p => p.FormattedName = new BaseNamesList())
                .MapIf(p => p.FormattedName.PrintName == null, p => p.FormattedName.PrintName = new BaseFormattedName())
                .MapString(p => p.FormattedName.PrintName.Name, codeSet.Name)
                .MapString(p => p.FormattedName.PrintName.ShortName, codeSet.ShortName)
                .MapString(p => p.FormattedName.PrintName.LongName, codeSet.Name)
                .MapIf(p => p.FormattedName.SCBName == null, p => p.FormattedName.SCBName = new BaseFormattedName())
                .MapString(p => p.FormattedName.SCBName.Name, codeSet.PSCBName)
                .MapString(p => p.FormattedName.SCBName.ShortName, codeSet.PSCBShortName)
                .MapString(p => p.FormattedName.SCBName.LongName, codeSet.PSCBLongName)
                .MapIf(p => p.FormattedName.TVName == null, p => p.FormattedName.TVName = new BaseFormattedName())
                .MapString(p => p.FormattedName.TVName.Name, codeSet.TVTeamName)
                .MapString(p => p.FormattedName.TVName.ShortName, codeSet.TVTeamName)
                .MapString(p => p.FormattedName.TVName.LongName, codeSet.TVTeamName)
                .MapUnchecked(p =>
                    {
                        // A team counts as current unless its status is the exact code "HIS",
                        // matching the participant switch below.
                        p.IsCurrent = codeSet.Status != "HIS";
                    }
                );
            UpdateOrDelete(mappingTeam, importResult, crudState);

            var mappingParticipant = new MappingDelegateBuilder<Participant>(Log);

            // UNDEFINED remains when no case below matches; the cases compare case-sensitively, so
            // "ent" falls to the default.
            var participantStatus = ParticipantStatusKind.UNDEFINED;
            switch (codeSet.Status)
            {
                case "ENT":
                    participantStatus = ParticipantStatusKind.ENTERED;
                    break;

                case "CNF":
                    participantStatus = ParticipantStatusKind.CONFIRMED;
                    break;

                case "HIS":
                    participantStatus = ParticipantStatusKind.HISTORICAL;
                    break;

                // The mapped status is NOT_PARTICIPATING, yet for the same code the crudState
                // passed in is Delete.
                case "NPR":
                    participantStatus = ParticipantStatusKind.NOT_PARTICIPATING;
                    break;

                default:
                    // The warning lists every ParticipantStatusKind name, not only the four codes
                    // handled above, and the import goes on with UNDEFINED.
                    Log.Warn($"DT_PARTIC Import: Participant {codeSet.Code} - {codeSet.Name} has invalid status {codeSet.Status}. [valid: {string.Join(", ", Enum.GetNames(typeof(ParticipantStatusKind)))}]");
                    break;
            }

            // Participant
            mappingParticipant
                .MapString(p => p.ParticipantId, codeSet.Code)
                .MapString(p => p.ForeignId, codeSet.Code)
                .MapUnchecked(p =>
                    {
                        p.Status = participantStatus;
                    }
                )
                .MapString(p => p.OrganizationId, codeSet.Organisation)
                .MapString(p => p.FederationCode, codeSet.Discipline?.IFId)
                .MapUnchecked(p =>
                    {
                        p.Type = ParticipantTypeKind.TEAM;
                    }
                );
            UpdateOrDelete(mappingParticipant, importResult, crudState);

            // Registration
            var registration = new MappingDelegateBuilder<Registration>(Log);
            // The node id comes from the document code and the inherited Event with a null third
            // argument, so every team in one document registers to the same node.
            registration
                .MapString(p => p.TournamentNodeId,
                    // Use Enhanced Tournament Id as default
                    new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(bodyType.DocumentCode, Event, null))
                .MapString(p => p.ParticipantId, codeSet.Code)
                .MapUnchecked(p =>
                {
                    // The registration is ENTERED whatever the team's status, unlike the
                    // participant status mapped above.
                    p.Status = RegistrationStatusKind.ENTERED;
                }
                )
                .MapUnchecked(p =>
                {
                    p.Type = RegistrationTypeKind.TEAM;
                }
                );
            // This is the third submission for the item, after the team and the participant, and
            // it uses the same crudState.
            UpdateOrDelete(registration, importResult, crudState);
        }
    }
}
