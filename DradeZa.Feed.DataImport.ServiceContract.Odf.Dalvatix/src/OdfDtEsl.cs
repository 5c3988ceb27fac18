/*
 * Imports a DT_ESL ODF document by writing competitor and athlete fields as ESL detail entries
 * into Result records that already exist. Detect accepts the header for DT_ESL, and Deserialize
 * stores the parsed payload in Data and returns the same instance, which ImportDocument then
 * takes. ImportDocument finds the result ids linked to the tournament node for this document code
 * and Event. For each ResultType item it updates the competitor's details first, then each
 * athlete's. Every field gets its own MappingDelegateBuilder that is applied with UpdateOrDelete
 * using CrudState.Update.
 */
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.DataImport.Extensions;
using System;
using System.Linq;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
  public class OdfDtEsl : OdfImplementation<OdfDtEsl>, IBaseDocumentDeserializer<OdfDtEsl>
  {
    public OdfDtEsl(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
      : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
      return base.DetectOdfDocumentType(header, this, "DT_ESL");
    }

    public OdfDtEsl Deserialize(System.IO.Stream documentData)
    {
      Data = DeserializeData(documentData);
      return this;
    }

    public override DradeZa.Feed.DataImport.Interfaces.IDocumentImportResult ImportDocument(OdfDtEsl document)
    {
      Ensure.That(document, "document").IsNotNull();
      Ensure.That(document.Data, "Data").IsNotNull();
      Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

      var result = new DocumentImportResult(document);

      // The node id is rebuilt from DocumentCode and Event for every relation checked. Only
      // ResultIds linked to that node are kept. If none match, the loop below never runs and the
      // returned result has no imports.
      var evtResults = PublisherManager.DataHandler.GetInstances<Rel_TournamentNode_Result>()
        .Where(p => p.TournamentNodeId == new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(document.Data.Root.DocumentCode, Event))
        .Select(p => p.ResultId)
        .ToList();

      foreach (var resultId in evtResults)
      {
        // The filter compares exact runtime types, so only items whose type is exactly ResultType
        // count as competitors. The query is evaluated again for each resultId.
        var competitors = document.Data.Root.Competition._Items.AsEmptyInsteadOfNull()
          .Where(p => p.GetType() == typeof(ResultType));

        foreach (object competitor in competitors)
        {
          string competitorCode = ((ResultType)competitor).Competitor.Code;

          ImportCompetitorResults(resultId, competitorCode, ((ResultType)competitor).Competitor, result, CrudState.Update);

          // Each athlete is written under the same result and competitor code, so athlete details
          // land on member entries nested inside that competitor's result.
          foreach (AthleteResultsType athlete in ((ResultType)competitor).Competitor.Composition.Athlete)
          {
            ImportAthleteResults(resultId, competitorCode, athlete, result, CrudState.Update);
          }
        }
      }

      return result;
    }

    private void ImportCompetitorResults(string resultId, string competitorCode,
      CompetitorResultsType competitor, DradeZa.Feed.DataImport.Interfaces.IDocumentImportResult importResult, CrudState crudState)
    {
      // Returns when no Result with this id is loaded, so builders are only created for results
      // that already exist.
      if (!PublisherManager.DataHandler.GetInstances<Result>().Any(p => p.ResultId == resultId))
      {
        return;
      }

      // Blank values are dropped here. For example, ExtCompetitor "X" with a blank ExtResults
      // gives one COMPETITOR update and no RESULTS update.
      var updates = new[]
      {
        Tuple.Create(competitor.ExtCompetitor, "COMPETITOR"),
        Tuple.Create(competitor.ExtResults, "RESULTS")
      }.Where(p => !string.IsNullOrWhiteSpace(p.Item1));

      foreach (var update in updates)
      {
        // One builder per field; it selects the Result by ResultId and then edits its details in
        // place.
        var builder = new MappingDelegateBuilder<Result>(Log)
          .MapString(p => p.ResultId, resultId)
          .MapUnchecked(p =>
          {
            // Results whose Type is not RESULT are left unchanged.
            if (p.Type != ResultTypeKind.RESULT)
            {
              return;
            }

            foreach (var competitorResult in p.Results.Where(q => q.ParticipantId == competitorCode))
            {
              var baseCode = BaseCode.Parse("ESL");

              if (!string.IsNullOrWhiteSpace(update.Item1))
              {
                // SingleOrDefault throws if two ESL details share this type, so each type may have
                // at most one ESL entry per participant.
                var existing = competitorResult.Details
                  .SingleOrDefault(q => q.Code == "ESL" && q.Type == update.Item2);

                if (existing != null)
                {
                  existing.Value = update.Item1;
                }
                else
                {
                  // A missing entry is added with code ESL, the field name as type, the value and
                  // a null unit.
                  competitorResult.Details.Add(baseCode, BaseType.Parse(update.Item2),
                    BaseValue.Parse(update.Item1), BaseUnit.Null());
                }
              }
              else
              {
                var existing = competitorResult.Details.SingleOrDefault(q => q.Code == baseCode.Value && q.Type == update.Item2);

                if (existing != null)
                {
                  competitorResult.Details.Remove(existing);
                }
              }
            }
          });

        UpdateOrDelete(builder, importResult, crudState);
      }
    }

    /// <summary>
    /// Works like ImportCompetitorResults, but one level deeper: it edits the member entry whose
    /// ParticipantId equals the athlete's code, inside the competitor's result.
    /// </summary>
    private void ImportAthleteResults(string resultId, string competitorCode, AthleteResultsType athlete,
      DradeZa.Feed.DataImport.Interfaces.IDocumentImportResult importResult, CrudState crudState)
    {
      if (!PublisherManager.DataHandler.GetInstances<Result>().Any(p => p.ResultId == resultId))
      {
        return;
      }

      // Unlike the competitor list, blank values are kept here. A blank field therefore removes
      // any ESL detail of that type; for example, a blank Club deletes the member's CLUB entry.
      var updates = new[]
      {
        Tuple.Create(athlete.ExtCompetitor, "COMPETITOR"),
        Tuple.Create(athlete.ExtResults, "RESULTS"),
        Tuple.Create(athlete.Club, "CLUB"),
        Tuple.Create(athlete.Coach, "COACH")
      };

      foreach (var update in updates)
      {
        var builder = new MappingDelegateBuilder<Result>(Log)
          .MapString(p => p.ResultId, resultId)
          .MapUnchecked(p =>
          {
            if (p.Type != ResultTypeKind.RESULT)
            {
              return;
            }

            foreach (var competitorResult in p.Results
              .Where(q => q.ParticipantId == competitorCode))
            {
              // Only members of the matching competitor are searched, so an athlete code listed
              // under another competitor is not touched.
              foreach (var memberResult in competitorResult.Members
                .Where(q => q.ParticipantId == athlete.Code))
              {
                var baseCode = BaseCode.Parse("ESL");

                if (!string.IsNullOrWhiteSpace(update.Item1))
                {
                  var existing = memberResult.Details
                    .SingleOrDefault(q => q.Code == "ESL" && q.Type == update.Item2);

                  if (existing != null)
                  {
                    existing.Value = update.Item1;
                  }
                  else
                  {
                    memberResult.Details.Add(baseCode, BaseType.Parse(update.Item2),
                      BaseValue.Parse(update.Item1), BaseUnit.Null());
                  }
                }
                else
                {
                  // Removal searches on baseCode.Value rather than the literal used above.
                  var existing = memberResult.Details.SingleOrDefault(q => q.Code == baseCode.Value && q.Type == update.Item2);

                  if (existing != null)
                  {
                    memberResult.Details.Remove(existing);
                  }
                }
              }
            }
          });

        // Each of the four fields is applied through its own UpdateOrDelete call, in the order
        // COMPETITOR, RESULTS, CLUB, COACH.
        UpdateOrDelete(builder, importResult, crudState);
      }
    }
  }
}
