/*
 * Message tied to a Category; its constructor passes the common fields to OdfMessage and stores
 * the category.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Odf;

public class OdfMessageCategory : OdfMessage
{
    public OdfMessageCategory()
    {
    }

    public OdfMessageCategory(bool messageIsPublished, string odfMessageType, int version, Category category)
        : base(messageIsPublished, odfMessageType, version)
    {
        Category = category;
    }

    #region Category
    public virtual Category Category { get; set; }
    #endregion
}
