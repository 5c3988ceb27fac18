using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Schema;
using NHibernate;

namespace MelbeVex.Odf.Versioning
{
    /// <summary>
    /// Stamps a segment message with the next version number for its document type.
    /// </summary>
    public interface IOdfVersionSegment
    {
        OdfMessageSegment AddVersionNumber(ISession session, bodyType message, Segment segment);
    }
}
