/*
 * Builds and sends an ODF message for one competition setting, chosen by ReportInformation. The
 * injected IPdfCreator produces the XML body, and Version assigns a version number within the same
 * session. The message is then saved and committed, and Sender sends the stored content
 * afterwards. Sender, Serializer, SessionManager and Version are property-injected and must be set
 * before Compute.
 */
using System;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.Event.Reports;
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Serialization;
using MelbeVex.Odf.Versioning;
using NHibernate;

namespace MelbeVex.Odf.OdfHandling.PdfMessage;

public class OdfPdfMessageCreator : IOdfPdfMessageCreator
{
    private readonly ReportInformation _reportInformation;
    private readonly IPdfCreator _pdfCreator;
    public IOdfTcpClient Sender { get; set; }
    public ISerializer Serializer { get; set; }
    public ISessionManager SessionManager { get; set; }
    public IOdfVersionCompetition Version { get; set; }

    public OdfPdfMessageCreator(ReportInformation reportInformation, IPdfCreator pdfCreator)
    {
        _pdfCreator = pdfCreator;
        _reportInformation = reportInformation;
    }

    public void Compute()
    {
        OdfMessageCompetition odfMessagePdfCreation;
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                var merichCompetitionSetting = session.Load<CompetitionSetting>(_reportInformation.CompetitionSettingsId);
                var merichBodyType = _pdfCreator.CreateCompleteXml(merichCompetitionSetting);
                odfMessagePdfCreation = Version.AddVersionNumber(session, merichBodyType, merichCompetitionSetting);
                    
                odfMessagePdfCreation.CreationStamp = DateTime.Now;
                    
                session.Save(odfMessagePdfCreation);

                transaction.Commit();
            }
        }


        // The full Send is always used, reaching both TCP servers and the HTTP clients, and it
        // runs only after the commit succeeded.
        Sender.Send(odfMessagePdfCreation.MessageContent);
    }
}
