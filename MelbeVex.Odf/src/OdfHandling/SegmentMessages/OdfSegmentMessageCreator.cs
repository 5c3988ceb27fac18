/*
 * Builds a versioned ODF message for one segment and returns it to the caller without saving or
 * sending it. A factory-made creator produces the body, and OdfVersionSegment assigns the version
 * inside the same session. The transaction always ends in a rollback.
 */
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Versioning;
using NHibernate;

namespace MelbeVex.Odf.OdfHandling.SegmentMessages;

public class OdfSegmentMessageCreator : IOdfSegmentMessageCreator
{
    private readonly int _segmentId;
    public IOdfMessageCreatorFactory OdfMessageCreatorFactory { get; set; }
    public ISessionManager SessionManager { get; set; }
    public IOdfVersionSegment OdfVersionSegment { get; set; }

    public OdfSegmentMessageCreator(int segmentId)
    {
        _segmentId = segmentId;
    }

    public OdfMessageSegment Compute(OdfMessageParameter odfMessageParameter)
    {
        OdfMessageSegment odfMessageSegment;
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                Segment segment = session.Load<Segment>(_segmentId);

                // The creator is handed back to the factory immediately after building the body,
                // before versioning.
                var messageCreator = OdfMessageCreatorFactory.CreateSegmentMessageCreator(odfMessageParameter);

                var bodyType = messageCreator.CreateCompleteXml(segment);

                OdfMessageCreatorFactory.Dispose(messageCreator);

                odfMessageSegment = OdfVersionSegment.AddVersionNumber(session, bodyType, segment);
                // The stamp comes from the parameter's TimeStamp rather than DateTime.Now, unlike
                // the category, competition and PDF creators.
                odfMessageSegment.CreationStamp = odfMessageParameter.TimeStamp;

                // Nothing is committed. This is straight returned to the request
                transaction.Rollback();
            }
        }

        return odfMessageSegment;
    }
}
