/*
 * Imports participant feed documents by turning each participant entry into person, participant,
 * registration, club and guide records. Detect accepts headers of two document types. Deserialize
 * stores the parsed data on the instance itself and returns it, so that same object is later
 * passed to ImportDocument, which requires that data to be present. ImportDocument walks the
 * competition's items and hands each one to ImportOrDeleteParticipant. That method fills
 * MappingDelegateBuilder chains and submits each one through the base UpdateOrDelete, and every
 * submission reports into one shared import result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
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
    /// <summary>
    /// The instance acts as both deserializer and document, so its Data property is the state
    /// passed between Deserialize and ImportDocument.
    /// </summary>
    public class OdfDtPartic : OdfImplementation<OdfDtPartic>, IBaseDocumentDeserializer<OdfDtPartic>
    {
        /// <summary>
        /// Kept here in addition to the base copy, and used for the olympic-solidarity info message
        /// and the invalid-status warning.
        /// </summary>
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        public OdfDtPartic(IPublisherManager publisherManager, IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer, ILoggingApplicationHandler loggingApplicationHandler, IEventContext eventContext)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // Checked before storing, so a null handler fails at construction rather than at the
            // first log call.
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Both the full and the update variant are detected here and imported by the same
            // code.
            return DetectOdfDocumentType(header, this, "DT_PARTIC", "DT_PARTIC_UPDATE");
        }

        public OdfDtPartic Deserialize(Stream documentData)
        {
            // Each call replaces any previously deserialized data on this instance.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtPartic document)
        {
            // These guards throw before any mapping, so a document lacking data or a competition
            // produces no partial import.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            // One result object collects the outcome of every record submitted for every
            // participant.
            var importResult = new DocumentImportResult(document);

            // A null item list is treated as empty, so such a document returns a result with
            // nothing imported.
            foreach (ParticipantType participant in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                // Status "NPR" turns every record for this participant into a delete, except the
                // club organization, which is always created or updated; any other status,
                // including null, creates or updates.
                ImportOrDeleteParticipant(participant, document.Data.Root, importResult, participant.Status == "NPR" ? CrudState.Delete : CrudState.CreateOrUpdate);
            }

            return importResult;
        }

        private void ImportOrDeleteParticipant(ParticipantType codeSet, BodyType bodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            // The builder only collects mapping delegates; nothing is written until UpdateOrDelete
            // is called with it.
            var builder = new MappingDelegateBuilder<Person>(Log);

            // Each MapIf creates a nested object only when it is missing, which keeps existing
            // values, and it must come before the MapString calls that dereference that object.
            // FormattedName is created before PrintName, TVName and SCBName for that reason.
            // PrintInitialName fills both PrintName.ShortName and PrintName.Name, and TVFamilyName
            // goes into TVName.ShortName.
            builder
                .MapString(p => p.PersonId, codeSet.Code)
                .MapString(p => p.ParentPersonId, codeSet.Parent)
                // We want at least an empty element with all child values in XML
                .MapIf(p => p.Name == null, p => { p.Name = new BaseName(); })
                .MapString(p => p.Name.FirstName, codeSet.GivenName)
                .MapString(p => p.Name.LastName, codeSet.FamilyName ?? "")
                .MapIf(p => p.FormattedName == null, p => p.FormattedName = new BaseNamesList())
                .MapIf(p => p.FormattedName.PrintName == null, p => p.FormattedName.PrintName = new BaseFormattedName())
                .MapString(p => p.FormattedName.PrintName.LongName, codeSet.PrintName)
                .MapString(p => p.FormattedName.PrintName.ShortName, codeSet.PrintInitialName)
                .MapString(p => p.FormattedName.PrintName.Name, codeSet.PrintInitialName)
                .MapIf(p => p.PassportName == null, p => { p.PassportName = new BaseName(); })
                .MapString(p => p.PassportName.FirstName, codeSet.PassportGivenName)
                .MapString(p => p.PassportName.LastName, codeSet.PassportFamilyName ?? "")
                .MapIf(p => p.FormattedName.TVName == null, p => p.FormattedName.TVName = new BaseFormattedName())
                .MapString(p => p.FormattedName.TVName.LongName, codeSet.TVName)
                .MapString(p => p.FormattedName.TVName.Name, codeSet.TVInitialName)
                .MapString(p => p.FormattedName.TVName.ShortName, codeSet.TVFamilyName)
                .MapIf(p => p.FormattedName.SCBName == null, p => p.FormattedName.SCBName = new BaseFormattedName())
                .MapString(p => p.FormattedName.SCBName.LongName, codeSet.PSCBLongName)
                .MapString(p => p.FormattedName.SCBName.Name, codeSet.PSCBName ?? "")
                .MapString(p => p.FormattedName.SCBName.ShortName, codeSet.PSCBShortName)
                .MapIf(p => p.LocalName == null, p => { p.LocalName = new BaseName(); })
                .MapString(p => p.LocalName.FirstName, codeSet.LocalGivenName)
                .MapString(p => p.LocalName.LastName, codeSet.LocalFamilyName ?? "")
                .MapString(p => p.GenderId, codeSet.Gender)
                .MapString(p => p.Nationality, codeSet.Nationality);
            // DateTime.TryParse uses the current culture, and a null or unparsable birth date
            // leaves Birthdate unmapped rather than cleared.
            if (DateTime.TryParse(codeSet.BirthDate, out var theDate))
            {
                builder.MapUnchecked(p => p.Birthdate = theDate.ToBaseDateTimeTransport());
            }
            if (!string.IsNullOrWhiteSpace(codeSet.Height))
            {
                // Height must be a whole number: "180" maps to 180, while "180.5" fails to parse
                // and leaves Height unmapped.
                if (int.TryParse(codeSet.Height, out var height))
                {
                    builder.MapUnchecked(p => p.Height = height);
                }
            }
            if (!string.IsNullOrWhiteSpace(codeSet.Weight))
            {
                // Weight is parsed as a float under the current culture, so "72.5" gives 72.5
                // where the period is the decimal separator; anything unparsable is skipped.
                if (float.TryParse(codeSet.Weight, out var weight))
                {
                    builder.MapUnchecked(p => p.Weight = weight);
                }
            }

            // A participant is current when its Code equals its Parent, for example Code "123"
            // with Parent "123". Only current entries produce Participant and Registration
            // records.
            var isCurrent = codeSet.Code == codeSet.Parent;
            builder
                .MapIf(p => p.Birth == null, p => p.Birth = new BasePlace())
                .MapString(p => p.Birth.Place, codeSet.PlaceofBirth ?? "")
                .MapString(p => p.Birth.CountryId, codeSet.CountryofBirth)
                .MapIf(p => p.Residence == null, p => p.Residence = new BasePlace())
                .MapString(p => p.Residence.Place, codeSet.PlaceofResidence ?? "")
                .MapString(p => p.Residence.CountryId, codeSet.CountryofResidence)
                .MapUnchecked(p => p.IsCurrent = isCurrent);

            // Only the first HAND entry counts. "L", "R", "B" and "S" are mapped, and any other
            // value leaves Handedness untouched.
            var he = codeSet.Discipline.DisciplineEntry.FirstOrDefault(de => de.Type == "ENTRY" && de.Code == "HAND");
            if (he != null)
            {
                switch (he.Value)
                {
                    case "L":
                        builder.MapUnchecked(p => p.Handedness = PersonHandednessKind.LEFT);
                        break;
                    case "R":
                        builder.MapUnchecked(p => p.Handedness = PersonHandednessKind.RIGHT);
                        break;
                    case "B":
                    case "S":
                        builder.MapUnchecked(p => p.Handedness = PersonHandednessKind.BOTH);
                        break;
                }
            }

            // Only the exact value "Y" adds the two detail extensions, and the IFID extension
            // carries the discipline code as its type and the IFId as its value.
            if (!string.IsNullOrWhiteSpace(codeSet.OlympicSolidarity) && codeSet.OlympicSolidarity == "Y")
            {
                builder
                    .MapListBaseExtension(p => p.Details, BaseCode.Parse("OLYMPICSOLIDARITY"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.OlympicSolidarity))
                    .MapListBaseExtension(p => p.Details, BaseCode.Parse("IFID"), BaseType.Parse(codeSet.Discipline?.Code), BaseUnit.Null(), BaseValue.Parse(codeSet.Discipline?.IFId));
            }
            else
            {
                // Without "Y", both extensions are removed from an existing Details list, so a
                // participant who loses the flag also loses the stale details.
                builder
                    .MapIf(p => p.Details != null, p => p.Details.Remove(BaseCode.Parse("OLYMPICSOLIDARITY")))
                    .MapIf(p => p.Details != null, p => p.Details.Remove(BaseCode.Parse("IFID")));
                _loggingApplicationHandler.Info($"{codeSet.Code} - {codeSet.FamilyName}, {codeSet.GivenName} has no olympic-solidarity information, so details where not added.");
            }

            // The person record is submitted with the participant's crud state, so an "NPR" entry
            // deletes the person as well.
            UpdateOrDelete(builder, importResult, crudState);

            if (isCurrent)
            {
                var participantBuilder = new MappingDelegateBuilder<Participant>(Log);
                var status = ParticipantStatusKind.UNDEFINED;
                // "NPR" maps to NOT_PARTICIPATING here, but its crud state is already a delete. An
                // unknown status is logged with the list of valid names and stays UNDEFINED.
                switch (codeSet.Status)
                {
                    case "ENT":
                        status = ParticipantStatusKind.ENTERED;
                        break;
                    case "CNF":
                        status = ParticipantStatusKind.CONFIRMED;
                        break;
                    case "HIS":
                        status = ParticipantStatusKind.HISTORICAL;
                        break;
                    case "NPR":
                        status = ParticipantStatusKind.NOT_PARTICIPATING;
                        break;
                    default:
                        _loggingApplicationHandler.Warn($"DT_PARTIC Import: Participant {codeSet.Code} - {codeSet.FamilyName}, {codeSet.GivenName} has invalid status {codeSet.Status}. [valid: {string.Join(", ", Enum.GetNames(typeof(ParticipantStatusKind)))}]");
                        break;
                }

                // Code becomes both ParticipantId and ForeignId, and the type is always PERSON.
                participantBuilder
                    .MapUnchecked(p => p.Status = status)
                    .MapString(p => p.ParticipantId, codeSet.Code)
                    .MapString(p => p.ForeignId, codeSet.Code)
                    .MapString(p => p.OrganizationId, codeSet.Organisation)
                    .MapString(p => p.ParticipantRoleId, codeSet.MainFunctionId)
                    .MapString(p => p.FederationCode, codeSet.Discipline?.IFId)
                    .MapUnchecked(p => p.Type = ParticipantTypeKind.PERSON);
                UpdateOrDelete(participantBuilder, importResult, crudState);

                var regBuilder = new MappingDelegateBuilder<Registration>(Log);
                var regType = RegistrationTypeKind.UNDEFINED;
                // The checks run in order, so function "AA01" wins over the organisation: "AA01"
                // with organisation "IF" gives ATHLETE. Entries that match none of the checks stay
                // UNDEFINED.
                if (codeSet.MainFunctionId == "AA01")
                {
                    regType = RegistrationTypeKind.ATHLETE;
                }
                else if (codeSet.Organisation == "IF")
                {
                    regType = RegistrationTypeKind.OFFICIAL;
                }
                else if (codeSet.Organisation == "NOC")
                {
                    regType = RegistrationTypeKind.TEAMOFFICIAL;
                }

                // The tournament node id is built from the discipline code and the base class's
                // Event, and the status is always ACTIVE, even when the crud state deletes the
                // record.
                regBuilder
                    .MapString(p => p.TournamentNodeId, new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(codeSet.Discipline.Code, Event))
                    .MapString(p => p.ParticipantId, codeSet.Code)
                    .MapString(p => p.RegistrationRoleId, codeSet.MainFunctionId)
                    .MapUnchecked(p => p.Type = regType)
                    .MapUnchecked(p => p.Status = RegistrationStatusKind.ACTIVE);
                UpdateOrDelete(regBuilder, importResult, crudState);
            }

            // Unlike the handedness lookup, this treats a null entry list as empty, so the club
            // and guide steps are skipped for it.
            var des = codeSet.Discipline.DisciplineEntry.AsEmptyInsteadOfNull();
            var clubName = des.FirstOrDefault(x => x.Type == "ENTRY" && x.Code == "CLUB_NAME");
            if (clubName != null)
            {
                var cBuilder = new MappingDelegateBuilder<Organization>(Log);
                // The country and league come from the optional CLUB_ORG and CLUB_LEAGUE entries
                // and stay null when those entries are absent.
                var countryId = des.FirstOrDefault(e => e.Type == "ENTRY" && e.Code == "CLUB_ORG")?.Value;
                var tag = des.FirstOrDefault(e => e.Type == "ENTRY" && e.Code == "CLUB_LEAGUE")?.Value;
                cBuilder
                    .MapString(p => p.OrganizationId, "ORG_" + clubName.Value)
                    .MapUnchecked(p => p.Type = OrganizationTypeKind.CLUB)
                    .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                    .MapString(p => p.Name.Name, clubName.Value)
                    .MapString(p => p.Name.LongName, clubName.Value)
                    .MapString(p => p.Name.ShortName, clubName.Value)
                    .MapString(p => p.CountryId, countryId)
                    .MapString(p => p.RegionLeague, tag);
                // Only the relation follows crudState, so a deleting import removes the person's
                // link while the club organization is still created or updated.
                UpdateOrDelete(cBuilder, importResult, CrudState.CreateOrUpdate);
                var rpBuilder = new MappingDelegateBuilder<Rel_Person_Organization>(Log);
                rpBuilder
                    .MapString(p => p.OrganizationId, "ORG_" + clubName.Value)
                    .MapString(p => p.PersonId, codeSet.Code);
                UpdateOrDelete(rpBuilder, importResult, crudState);
            }

            // Each GUIDE entry links the guide's participant id in Value to this participant as
            // its parent, and a non-numeric Pos gives order 0.
            var guides = des.Where(x => x.Type == "ENTRY" && x.Code == "GUIDE");
            foreach (var guideExtension in guides)
            {
                var guideParticipantBuilder = new MappingDelegateBuilder<Rel_Participant_Participant>(Log);

                guideParticipantBuilder
                    .MapString(p => p.ParticipantId, guideExtension.Value)
                    .MapString(p => p.ParentParticipantId, codeSet.Code)
                    .MapUnchecked(p => p.Order = int.TryParse(guideExtension.Pos, out var pos) ? pos : 0)
                    .MapString(p => p.Function, "GUIDE");

                UpdateOrDelete(guideParticipantBuilder, importResult, crudState);
            }
        }
    }
}
