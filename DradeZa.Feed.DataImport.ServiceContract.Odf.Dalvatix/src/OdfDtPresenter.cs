/*
 * Imports presenter lists from ODF DT_PRESENTER documents as person, participant and registration
 * records. Detect checks the document type from the header. Deserialize stores the parsed tree in
 * Data and returns the same instance. ImportDocument then walks the competition items, and for
 * each presenter ImportPresenterType builds three mapping delegates in turn and passes each to
 * UpdateOrDelete, all collected in one import result. The discipline code taken from the event
 * context at construction is kept for building tournament node ids.
 */
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;
using System.IO;
using System.Linq;
using Constants = DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions.Constants.Presenter;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
  public class OdfDtPresenter : OdfImplementation<OdfDtPresenter>, IBaseDocumentDeserializer<OdfDtPresenter>
  {
    /// <summary>
    /// Discipline code captured once at construction; it is null when the event context or its
    /// discipline is absent.
    /// </summary>
    private string _discipline;
    public OdfDtPresenter(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
      : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
      _discipline = eventContext?.Discipline?.Code;
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
      // Detection is left to the base class, which checks the header for the DT_PRESENTER type;
      // the file name is not used.
      return DetectOdfDocumentType(header, this, "DT_PRESENTER");
    }

    public OdfDtPresenter Deserialize(Stream documentData)
    {
      // Deserialize changes this instance, so the object returned is the same one that now holds
      // the new Data.
      base.Data = this.DeserializeData(documentData);
      return this;
    }

    public override IDocumentImportResult ImportDocument(OdfDtPresenter document)
    {
      // These guards cover the chain the loop dereferences: the document, its data and the
      // competition under the root.
      Ensure.That(document, nameof(document)).IsNotNull();
      Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
      Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

      var importResult = new DocumentImportResult(document);
      // Each presenter of the document is written as person, participant and registration.
      foreach (var presenter in (document.Data.Root.Competition._Items ?? Array.Empty<object>()).OfType<PresenterType>())
      {
        // A null item array counts as empty, OfType skips items that are not presenters, and every
        // presenter is imported as CreateOrUpdate.
        ImportPresenterType(presenter, document.Data.Root, importResult, CrudState.CreateOrUpdate);
      }

      return importResult;
    }

    private void ImportPresenterType(PresenterType codeSet, BodyType BodyType, IDocumentImportResult importResult, CrudState crudState)
    {
      // SingleOrDefault gives null when there is no English detail and throws when more than one
      // detail is tagged ENG. The formatted names below are mapped only for a single English
      // entry.
      PresenterDetailType englishCode = codeSet.Detail.SingleOrDefault((PresenterDetailType p) => p.Language == "ENG");
      // The presenter code becomes the person id, and a missing gender or nationality maps to an
      // empty string. Name and FormattedName are created only when absent, so existing objects are
      // kept.
      MappingDelegateBuilder<Person> personBuilder = new MappingDelegateBuilder<Person>(Log);
      personBuilder
        .MapString(p => p.PersonId, codeSet.Code)
        .MapIf(p => p.Name == null, p => p.Name = new BaseName())
        .MapString(p => p.Name.FirstName, codeSet.Description.GivenName)
        .MapString(p => p.Name.LastName, codeSet.Description.FamilyName)
        .MapString(p => p.GenderId, codeSet.Description.Gender ?? string.Empty)
        .MapString(p => p.Nationality, codeSet.Description.Nationality ?? string.Empty)
        .MapIf(p => p.FormattedName == null, p => p.FormattedName = new BaseNamesList());

      if (englishCode != null)
      {
        // The long role normally comes from LongRole. For one specific presenter name, compared
        // case-insensitively, it is instead built from role and highlight, so "Host" and "Final"
        // give "Host, Final".
        string longRole = englishCode.LongRole;
        if (englishCode.PresenterName?.Equals("Peter MUSTER", StringComparison.OrdinalIgnoreCase) ?? false)
        {
          longRole = englishCode.Role + ", " + englishCode.Highlight;
        }
        // Each formatted name (TV, print, SCB) takes the presenter name as name and short name,
        // and the long presenter name as long name.
        personBuilder
          .MapString(p => p.FormattedName.TVName.Name, englishCode.PresenterName)
          .MapString(p => p.FormattedName.TVName.ShortName, englishCode.PresenterName)
          .MapString(p => p.FormattedName.TVName.LongName, englishCode.LongPresenterName)
          .MapIf(p => p.FormattedName.PrintName == null, p => p.FormattedName.PrintName = new BaseFormattedName())
          .MapString(p => p.FormattedName.PrintName.Name, englishCode.PresenterName)
          .MapString(p => p.FormattedName.PrintName.ShortName, englishCode.PresenterName)
          .MapString(p => p.FormattedName.PrintName.LongName, englishCode.LongPresenterName)
          .MapIf(p => p.FormattedName.SCBName == null, p => p.FormattedName.SCBName = new BaseFormattedName())
          .MapString(p => p.FormattedName.SCBName.Name, englishCode.PresenterName)
          .MapString(p => p.FormattedName.SCBName.ShortName, englishCode.PresenterName)
          .MapString(p => p.FormattedName.SCBName.LongName, englishCode.LongPresenterName);
        // An empty highlight removes any existing HIGHLIGHT additional name, so no stale entry is
        // left. ROLE below follows the same rule.
        if (!string.IsNullOrEmpty(englishCode.Highlight))
        {
          personBuilder.MapListBaseAdditionalNameTitle(p => p.FormattedName.AdditionalNames, "HIGHLIGHT", englishCode.Highlight, englishCode.Highlight, englishCode.Highlight);
        }
        else
        {
          personBuilder.MapUnchecked(p => p.FormattedName.AdditionalNames.Remove("HIGHLIGHT"));
        }
        if (!string.IsNullOrEmpty(englishCode.Role))
        {
          // ROLE takes the role as its first two values and the possibly substituted long role as
          // the third.
          personBuilder.MapListBaseAdditionalNameTitle(p => p.FormattedName.AdditionalNames, "ROLE", englishCode.Role, englishCode.Role, longRole);
        }
        else
        {
          personBuilder.MapUnchecked(p => p.FormattedName.AdditionalNames.Remove("ROLE"));
        }
      }

      UpdateOrDelete(personBuilder, importResult, crudState);

      MappingDelegateBuilder<Participant> participantBuilder = new MappingDelegateBuilder<Participant>(Log);
      // The presenter code is both participant id and foreign id, and a blank function falls back
      // to PRESENTER. A medal rank that is present becomes the participant number as text.
      participantBuilder
        .MapString(p => p.ParticipantId, codeSet.Code)
        .MapString(p => p.ForeignId, codeSet.Code)
        .MapUnchecked(p => p.Type = ParticipantTypeKind.PERSON)
        .MapString(p => p.ParticipantRoleId, string.IsNullOrWhiteSpace(codeSet.Function) ? "PRESENTER" : codeSet.Function)
        .MapUnchecked(p => p.Number = codeSet.MedalRank.HasValue ? codeSet.MedalRank.Value.ToString() : null);
      UpdateOrDelete(participantBuilder, importResult, crudState);

      MappingDelegateBuilder<Registration> registrationBuilder = new MappingDelegateBuilder<Registration>(Log);
      // The raw medal rank string is looked up in the medal table. On a miss the nullable rank is
      // used as text, which is empty when it has no value.
      string medalRank = Constants.Medals.TryGetValue(codeSet._MedalRank, out string medalRankMapped) ? medalRankMapped : codeSet.MedalRank.ToString();
      string tournamentNodeId = GetTournamentNodeId(BodyType.DocumentCode);
      // Order is parsed from text, and any missing or non-numeric value gives 0, so "3" becomes 3
      // and "" becomes 0.
      registrationBuilder
        .MapString(p => p.ParticipantId, codeSet.Code)
        .MapString(p => p.TournamentNodeId, tournamentNodeId)
        .MapString(p => p.RegistrationRoleId, string.IsNullOrWhiteSpace(codeSet.Function) ? "PRESENTER" : codeSet.Function)
        .MapUnchecked(p => p.Order = int.TryParse(codeSet.Order, out var order) ? order : 0)
        .MapString(p => p.RegistrationRoleModifier, medalRank);
      UpdateOrDelete(registrationBuilder, importResult, crudState);

    }
    /// <summary>
    /// For the one generic document code, GEN is replaced by the discipline code before the node id
    /// is built from it and the event. Any other code is used as it is.
    /// </summary>
    private string GetTournamentNodeId(string documentCode)
    {
      return documentCode == "GEN-------------------------------"
        ? new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(
            documentCode.Replace("GEN", _discipline),
            Event,
            null)
        : new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(documentCode, Event, null);
    }
  }
}
