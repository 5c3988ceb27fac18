/*
 * Imports DT_ACHIEVEMENT documents into participant records. Detect recognises the document from
 * its header, and Deserialize parses a stream into Data and returns the same instance.
 * ImportDocument then reads that Data. For an accepted subtype, each competitor entry becomes one
 * Participant mapping: its existing achievement details are cleared, new ones are rebuilt from the
 * document, and the mapping is submitted as an update.
 */
using System;
using System.Collections.Generic;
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
    public class OdfDtAchievement : OdfImplementation<OdfDtAchievement>, IBaseDocumentDeserializer<OdfDtAchievement>
    {


        public OdfDtAchievement(IPublisherManager publisherManager, IMessageValidator messageValidator,
            ITournamentNodeIdBuilder tournamentNodeIdBuilder,
            IOdfDeserializer odfDeserializer, 
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Matching is delegated to the shared base helper; this class only supplies the one
            // document type it accepts.
            return DetectOdfDocumentType(header, this, new[] {"DT_ACHIEVEMENT"});
        }

        public OdfDtAchievement Deserialize(Stream documentData)
        {
            // Stores the parsed content on this instance, so the returned object carries the Data
            // that ImportDocument reads.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtAchievement document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var importResult = new DocumentImportResult(document);

            // Subtypes outside the achievement list return an empty result. Case is ignored, and a
            // null subtype is compared as an empty string, so it is rejected.
            var imports = OdfConstants.Subtype.AchievementSubtypes;
            if (!imports.Any(p =>
                    p.Equals(document.Data.Root.DocumentSubType ?? string.Empty, StringComparison.OrdinalIgnoreCase)))
                return importResult;

            // The foreach casts every item, so each one must be a CompetitorAchievementDataType; a
            // null item list imports nothing. A subtype of exactly "T" tags details as TEAM, and
            // any other subtype tags them as ATHLETE.
            foreach (CompetitorAchievementDataType item in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
                ImportAchievements(item, importResult,  document.Data.Root.DocumentSubType == "T" ? "TEAM" : "ATHLETE");

            return importResult;
        }

        private void ImportAchievements(CompetitorAchievementDataType item, DocumentImportResult importResult, string participantFunction)
        {
            // Builds one Participant mapping keyed by the competitor code.
            var mdb = new MappingDelegateBuilder<Participant>(Log);
            mdb
                .MapString(p => p.ParticipantId, item.Code);

            // Clearing the old ACHIEVEMENT details of this participant function is registered
            // ahead of the additions below. ToList copies the matches first, so Remove does not
            // change the sequence being enumerated.
            mdb
                .MapIf(p => p.Details != null, p =>
                {
                    foreach (var x in p.Details.Where(d => d.Type == participantFunction && d.Code == "ACHIEVEMENT").ToList())
                        p.Details.Remove(x);
                });

            // Adds one detail per achievement, with its Order as position and its Highlight as
            // value. An entry with no achievements leaves only the removal step.
            foreach (var ach in item.Achievement)

                // add Highlight
                mdb
                    .MapListBaseExtension(
                        p => p.Details,
                        new BaseExtension
                        {
                            Type = participantFunction,
                            Code = "ACHIEVEMENT",
                            Pos = ach.Order,
                            Value = ach.Highlight
                        });

            // Submitted as Update, not CreateOrUpdate.
            UpdateOrDelete(mdb, importResult, CrudState.Update);
        }
    }
}
