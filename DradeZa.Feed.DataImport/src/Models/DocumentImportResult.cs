/*
 * Import result for one document that also collects validation results in ImportResults, a list
 * that starts empty.
 */
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Models;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Models;

public class DocumentImportResult : BaseDocumentImportResult, IDocumentImportResult
{
    public List<IValidationResult> ImportResults { get; } = new();

    public DocumentImportResult(IBaseDocumentType document)
        : base(document)
    {
    }

    /// <summary>
    /// Builds a failed result with no document attached, setting Success to false and keeping the
    /// given description.
    /// </summary>
    public static IDocumentImportResult Fail(string errorDescription)
    {
        return new DocumentImportResult(null)
        {
            Success = false,
            ErrorDescription = errorDescription
        };
    }
}
