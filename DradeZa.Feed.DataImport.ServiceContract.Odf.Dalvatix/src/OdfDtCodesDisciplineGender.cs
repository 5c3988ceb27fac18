/*
 * Imports discipline gender codes from an ODF code-list document as tournament nodes of type
 * GENDER. Deserialize fills Data on the same instance that ImportDocument then reads.
 * ImportDocument skips items whose Discipline is blank and passes the rest to ImportCodeSets. For
 * each code set that has an English description and does not conflict with the event's discipline,
 * three records are submitted with CreateOrUpdate: the node itself, a hierarchy link to a parent
 * node, and a link to the GENDER category. Node ids come from an id builder combined with the
 * current Event.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Feed.DataImport.ServiceContract.Builders;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class OdfDtCodesDisciplineGender : OdfImplementation<OdfDtCodesDisciplineGender>,
    IBaseDocumentDeserializer<OdfDtCodesDisciplineGender>
{
    private readonly string _discipline;
    /// <summary>
    /// The importer creates its own id builder instance in the constructor; it is used only to
    /// derive the node and parent ids.
    /// </summary>
    private readonly ITournamentNodeIdBuilder _nodeIdBuilder;

    public OdfDtCodesDisciplineGender(
        IPublisherManager publisherManager,
        IMessageValidator messageValidator,
        IOdfDeserializer odfDeserializer,
        IEventContext eventContext,
        ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
        // Null-tolerant, so a missing event context or discipline leaves this null, and the
        // discipline filter in ImportCodeSets then lets every code set through.
        _discipline = eventContext?.Discipline?.Code;
        _nodeIdBuilder = new TournamentNodeIdBuilder();
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        // Detection here passes two tags, unlike the single tag used by the function importer.
        return DetectOdfCodes(header, this, "DT_CODES", "DISCIPLINE_GENDER");
    }

    public OdfDtCodesDisciplineGender Deserialize(Stream documentData)
    {
        Data = DeserializeData(documentData);

        return this;
    }

    public override IDocumentImportResult ImportDocument(OdfDtCodesDisciplineGender document)
    {
        Ensure.That(document, "document").IsNotNull();
        Ensure.That(document.Data, "Data").IsNotNull();
        Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

        var result = new DocumentImportResult(document);

        foreach (Feed.Extensions.Odf.Dalvatix.Model.CodeSetType codeSetType in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
        {
            // Blank or whitespace-only disciplines are dropped here, so ImportCodeSets always sees
            // a non-empty Discipline when it is called from this loop.
            if (!string.IsNullOrWhiteSpace(codeSetType.Discipline))
            {
                ImportCodeSets(codeSetType, result);
            }
        }

        return result;
    }

    private void ImportCodeSets(Feed.Extensions.Odf.Dalvatix.Model.CodeSetType codeSet, IDocumentImportResult importResult)
    {
        // No ENG entry means no node is written; more than one ENG entry makes SingleOrDefault
        // throw.
        var codeSetLang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
        if (codeSetLang == null)
        {
            return;
        }

        // The discipline is trimmed and compared ignoring case, so " ab " matches "AB". A code set
        // is skipped only when both sides are known and differ.
        var codeSetDiscipline = codeSet.Discipline?.Trim();
        if (_discipline != null && codeSetDiscipline != null && !_discipline.Equals(codeSetDiscipline, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        var builderNode = new MappingDelegateBuilder<TournamentNode>(Log);

        // The node id and the parent id both start from codeSet.Code. The parent is built from the
        // code, the GENDER type name and the code again, and then both ids are enhanced with the
        // same Event, so they stay consistent with each other.
        var tournamentNodeId = _nodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event);
        var parentNodeId = _nodeIdBuilder.BuildParentTournamentNodeId(codeSet.Code, TournamentNodeTypeKind.GENDER.ToString(), codeSet.Code);
        parentNodeId = _nodeIdBuilder.ToEnhancedTournamentNodeId(parentNodeId, Event);

        // The same English description fills Name, ShortName and LongName. The Name object is
        // created first if it is missing, so the nested assignments have a target.
        builderNode.MapString(p => p.TournamentNodeId, tournamentNodeId)
                   .MapUnchecked(p => p.Type = TournamentNodeTypeKind.GENDER)
                   .MapString(p => p.ResultSystemCode, codeSet.Code)
                   .MapString(p => p.Code, codeSet.Gender)
                   .MapIf(p => p.Name == null, p => p.Name = new())
                   .MapString(p => p.Name.Name, codeSetLang.Description)
                   .MapString(p => p.Name.ShortName, codeSetLang.Description)
                   .MapString(p => p.Name.LongName, codeSetLang.Description)
        ;

        // The node is submitted before the two relations that reference its id.
        UpdateOrDelete(builderNode, importResult, CrudState.CreateOrUpdate);

        var builderRel1 = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);

        // Links the node to its derived parent as a HIERARCHY relation with a fixed order of 1.
        builderRel1.MapString(p => p.TournamentNodeId, tournamentNodeId)
                   .MapString(p => p.ParentTournamentNodeId, parentNodeId)
                   .MapUnchecked(p => p.Order = 1)
                   .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);

        UpdateOrDelete(builderRel1, importResult, CrudState.CreateOrUpdate);

        var builderCategoryRel = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log);

        // Every gender node is tied to the fixed category id "GENDER", whatever its code.
        builderCategoryRel.MapString(p => p.TournamentNodeId, tournamentNodeId)
                          .MapString(p => p.CategoryId, "GENDER");

        UpdateOrDelete(builderCategoryRel, importResult, CrudState.CreateOrUpdate);
    }
}
