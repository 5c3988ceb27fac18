/*
 * Imports discipline function codes from an ODF code-list document as role records. Detect
 * recognises the document from its header, and Deserialize fills Data and returns the same
 * instance, which is then passed to ImportDocument. ImportDocument casts each competition item to
 * a code set and hands it to ImportCodeSets. For every code set that has an English description
 * and matches the event's discipline, ImportCodeSets builds a ParticipantRole and a
 * RegistrationRole from the same values and submits both with CreateOrUpdate into one shared
 * import result.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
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

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class OdfDtCodesDisciplineFunction : OdfImplementation<OdfDtCodesDisciplineFunction>,
    IBaseDocumentDeserializer<OdfDtCodesDisciplineFunction>
{
    /// <summary>
    /// Discipline code of the current event, read once at construction; ImportCodeSets uses it to
    /// skip code sets that belong to another discipline.
    /// </summary>
    private readonly string _discipline;

    public OdfDtCodesDisciplineFunction(
        IPublisherManager publisherManager,
        IMessageValidator messageValidator,
        IOdfDeserializer odfDeserializer,
        IEventContext eventContext,
        ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
        // Unlike the gender importer, there is no null-conditional access here, so eventContext
        // and its Discipline must be non-null or construction throws a NullReferenceException.
        _discipline = eventContext.Discipline.Code;
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        return DetectOdfCodes(header, this, "DISCIPLINE_FUNCTION");
    }

    public OdfDtCodesDisciplineFunction Deserialize(Stream documentData)
    {
        // Keeps the parsed payload on this instance, so the returned object is itself the document
        // that ImportDocument later reads.
        Data = DeserializeData(documentData);

        return this;
    }

    public override IDocumentImportResult ImportDocument(OdfDtCodesDisciplineFunction document)
    {
        Ensure.That(document, "document").IsNotNull();
        Ensure.That(document.Data, "Data").IsNotNull();
        // Only these three levels are checked; Root is dereferenced without its own guard.
        Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

        var result = new DocumentImportResult(document);

        // The foreach performs an explicit cast, so any item that is not a CodeSetType throws
        // InvalidCastException and stops the whole import.
        foreach (Feed.Extensions.Odf.Dalvatix.Model.CodeSetType codeSetType in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
        {
            ImportCodeSets(codeSetType, result);
        }

        return result;
    }

    private void ImportCodeSets(Feed.Extensions.Odf.Dalvatix.Model.CodeSetType codeSet, IDocumentImportResult importResult)
    {
        // SingleOrDefault returns null when there is no ENG entry, and that code set is skipped;
        // it throws if two ENG entries exist.
        var codeSetLang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
        if (codeSetLang == null)
        {
            return;
        }

        // A null Discipline evaluates to false and is skipped. The comparison ignores case but
        // does not trim, so "ab" matches "AB" but " ab" does not.
        if (!(codeSet.Discipline?.Equals(_discipline, StringComparison.OrdinalIgnoreCase) ?? false))
        {
            return;
        }

        var builderRole = new MappingDelegateBuilder<ParticipantRole>(Log);

        // Lookup from a code set's Type to its function category; it is fetched once for each code
        // set and used for both records.
        var categories = OdfDtCodesFunctionCategory.GetFunctionCategories();

        // The role id is the raw code set Code, and Function, Type and Order are each stored as a
        // separate coded detail.
        builderRole.MapString(p => p.ParticipantRoleId, codeSet.Code)
                   .MapString(p => p.Name, codeSetLang.Description)
                   .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("FUNCTION"), BaseValue.Parse(codeSet.Function))
                   .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("TYPE"), BaseValue.Parse(codeSet.Type))
                   .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("ORDER"), BaseValue.Parse(codeSet.Order));

        // The FUNCTION_CATEGORY detail is added only when Type has an entry in the lookup;
        // otherwise the role has just the three base details.
        if (categories.ContainsKey(codeSet.Type))
        {
            builderRole.MapListBaseCodeValue(p => p.Details, BaseCode.Parse("FUNCTION_CATEGORY"), BaseValue.Parse(categories[codeSet.Type]));
        }

        UpdateOrDelete(builderRole, importResult, CrudState.CreateOrUpdate);

        // The same code set also produces a registration role with the same id, name and details,
        // so both records stay keyed alike.
        var builderRegistrationRole = new MappingDelegateBuilder<RegistrationRole>(Log);

        builderRegistrationRole.MapString(p => p.RegistrationRoleId, codeSet.Code)
                               .MapString(p => p.Name, codeSetLang.Description)
                               .MapUnchecked(p => p.TypeId = RegistrationRoleTypeIdKind.DISCIPLINE_FUNCTION)
                               .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("FUNCTION"), BaseValue.Parse(codeSet.Function))
                               .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("TYPE"), BaseValue.Parse(codeSet.Type))
                               .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("ORDER"), BaseValue.Parse(codeSet.Order));

        if (categories.ContainsKey(codeSet.Type))
        {
            builderRegistrationRole.MapListBaseCodeValue(p => p.Details, BaseCode.Parse("FUNCTION_CATEGORY"), BaseValue.Parse(categories[codeSet.Type]));
        }

        UpdateOrDelete(builderRegistrationRole, importResult, CrudState.CreateOrUpdate);
    }
}
