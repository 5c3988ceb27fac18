/*
 * Builds, versions, stores and sends one ODF message for a single category. Compute loads the
 * category and has a factory-made creator produce the XML body. OdfVersionCategory then gives the
 * body a version number, and the result is saved and committed. Only then is the stored content
 * sent over OdfTcpClient. All collaborators are property-injected and must be set before Compute
 * runs.
 */
using System;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.Event.Reports;
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Versioning;
using NHibernate;

namespace MelbeVex.Odf.OdfHandling.CategoryMessages;

public class OdfCategoryMessageCreator : IOdfCategoryMessageCreator
{
    private readonly int _categoryId;

    public IOdfMessageCreatorFactory OdfMessageCreatorFactory {get; set;}
    public IOdfTcpClient             OdfTcpClient             {get; set;}
    public IOdfVersionCategory       OdfVersionCategory       {get; set;}
    public ISessionManager           SessionManager           {get; set;}

    public OdfCategoryMessageCreator(int categoryId)
    {
        _categoryId = categoryId;
    }

    public void Compute(OdfMessageParameter odfMessageParameter)
    {
        OdfMessageCategory odfMessageCategory;
        using (ISession session = SessionManager.GetSession())
        using (ITransaction transaction = session.BeginTransaction())
        {
            // NHibernate's Load may hand back a proxy that is fetched only when the creator
            // touches it, so it has to be used while the session is open.
            Category category = session.Load<Category>(_categoryId);
            var creator = OdfMessageCreatorFactory.CreateCategoryMessageCreator(odfMessageParameter);

            var bodyType = creator.CreateCompleteXml(category);

            odfMessageCategory = OdfVersionCategory.AddVersionNumber(session, bodyType, category);
            odfMessageCategory.CreationStamp = DateTime.Now;
            session.Save(odfMessageCategory);
            OdfMessageCreatorFactory.Dispose(creator);
            transaction.Commit();
        }

        // The send runs after the using blocks, so an exception from building, saving or
        // committing means nothing is sent.
        OdfTcpClient.Send(odfMessageCategory.MessageContent);
    }
}
