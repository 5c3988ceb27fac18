/*
 * Contract for building a complete schema body from one category.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public interface ICategoryCreator
{
    bodyType CreateCompleteXml(Category category);
}
