using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Schema;
using NHibernate;

namespace MelbeVex.Odf.Versioning
{
    /// <summary>
    /// Stamps a category message with the next version number for its document type.
    /// </summary>
    public interface IOdfVersionCategory
    {
        OdfMessageCategory AddVersionNumber(ISession session, bodyType message, Category category);
    }
}
