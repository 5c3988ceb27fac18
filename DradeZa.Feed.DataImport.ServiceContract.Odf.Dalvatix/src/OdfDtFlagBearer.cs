/*
 * Imports a DT_FLAGBEARERS ODF document into the CEREMONY biography entries of Organization
 * records. ImportDocument first takes a snapshot list of all loaded organisations. Each ceremony
 * entry is passed to Import with CreateOrUpdate, and its organisation is removed from the
 * snapshot. Whatever remains afterwards, if it carries CEREMONY biographies, has those entries
 * cleared through an Update. Import builds one mapping per organisation: a marching-order entry,
 * numbered flag-bearer entries, and optional volunteer and comment entries.
 */
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.Infrastructure;
using System.Linq;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
  public class OdfDtFlagBearer : OdfImplementation<OdfDtFlagBearer>, IBaseDocumentDeserializer<OdfDtFlagBearer>
  {
    public OdfDtFlagBearer(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
      : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
      return base.DetectOdfDocumentType(header, this, "DT_FLAGBEARERS");
    }

    public OdfDtFlagBearer Deserialize(System.IO.Stream documentData)
    {
      Data = DeserializeData(documentData);
      return this;
    }

    public override DradeZa.Feed.DataImport.Interfaces.IDocumentImportResult ImportDocument(OdfDtFlagBearer document)
    {
      Ensure.That(document, "document").IsNotNull();
      Ensure.That(document.Data, "Data").IsNotNull();
      Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

      var result = new DocumentImportResult(document);

      // The snapshot is taken before any import, so it tracks which organisations the document
      // does not mention.
      var existingOrganisations = PublisherManager.DataHandler.GetInstances<Organization>().ToList();

      // A null Ceremony list is treated as empty. In that case every organisation with CEREMONY
      // biographies gets cleared below.
      foreach (var flagBearerType in document.Data.Root.Competition.Ceremony ?? Enumerable.Empty<FlagBearerType>())
      {
        Import(flagBearerType, result, CrudState.CreateOrUpdate);

        // Remove from existing
        var existingOrganisation = existingOrganisations.FirstOrDefault(o => o.OrganizationId == flagBearerType.Organisation);
        if (existingOrganisation != null)
        {
          existingOrganisations.Remove(existingOrganisation);
        }
      }

      // Clear remaining organisations (they have no flag bearers)
      foreach (var organization in existingOrganisations.Where(o =>
        o.Biographies.Any(b => b.Type == "CEREMONY")))
      {
        var builder = new MappingDelegateBuilder<Organization>(Log);

        builder.MapString(p => p.OrganizationId, organization.OrganizationId);
        // Matching CEREMONY entries are removed before mapping. No new entries are mapped, so the
        // organisation ends up with no ceremony data.
        builder.ClearListEntriesBeforeMapping(o => o.Biographies, be => be.Type == "CEREMONY");

        UpdateOrDelete(builder, result, CrudState.Update);
      }

      return result;
    }

    private void Import(FlagBearerType codeSet, DradeZa.Feed.DataImport.Interfaces.IDocumentImportResult importResult, CrudState crudState)
    {
      var mappingDelegate = new MappingDelegateBuilder<Organization>(Log);

      var orgId = codeSet.Organisation;

      mappingDelegate.MapString(p => p.OrganizationId, orgId);

      // Stores the organisation's marching order as the numeric Order rendered as text under code
      // MARCHING_ORDER.
      mappingDelegate.MapListBaseExtension(p => p.Biographies,
        BaseCode.Parse("MARCHING_ORDER"), BaseType.Parse("CEREMONY"),
        BaseUnit.Null(), BaseValue.Parse(codeSet.Order.ToString())
      );

      // Gives each flag bearer a 1-based position in document order: the first is Pos "1", the
      // second Pos "2".
      int counter = 0;

      foreach (var flagBearer in codeSet.Flagbearer.AsEmptyInsteadOfNull())
      {
        counter++;

        // Value holds the family name, Value2 the given name and Arrive the gender. Unit keeps the
        // first three characters of the discipline, so "ABCDEF" becomes "ABC". Substring needs at
        // least three characters there.
        mappingDelegate.MapListBaseExtension(p => p.Biographies, new BaseExtension
        {
          Type = "CEREMONY",
          Code = "FLAGBEARER",
          Pos = counter.ToString(),
          ParticipantId = flagBearer.Code,
          Unit = flagBearer.Detail?.Discipline?.Substring(0, 3),
          Value2 = flagBearer.Description?.GivenName,
          Value = flagBearer.Description?.FamilyName,
          IsChecked = true,
          Arrive = flagBearer.Description?.Gender
        });
      }

      // The Volunteer flag matches "Y" without regard to case, and null counts as empty, so "y"
      // matches and null does not. Pos "V" keeps this entry apart from the numbered bearers.
      if ("Y".Equals(codeSet.Volunteer ?? string.Empty, System.StringComparison.OrdinalIgnoreCase))
      {
        mappingDelegate.MapListBaseExtension(p => p.Biographies, new BaseExtension
        {
          Type = "CEREMONY",
          Code = "FLAGBEARER",
          Pos = "V",
          IsChecked = false,
          Value = "Volunteer",
        });
      }

      // A non-empty comment becomes its own unchecked entry at Pos "C".
      if (!string.IsNullOrEmpty(codeSet.Comment))
      {
        mappingDelegate.MapListBaseExtension(p => p.Biographies, new BaseExtension
        {
          Type = "CEREMONY",
          Code = "FLAGBEARER",
          Pos = "C",
          IsChecked = false,
          Value = codeSet.Comment,
        });
      }

      UpdateOrDelete(mappingDelegate, importResult, crudState);
    }
  }
}
