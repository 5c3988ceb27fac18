using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Print;
using NHibernate;
using ServiceContracts.Print;

namespace MelbeVex.Print.PdfHelper
{
    /// <summary>
    /// Distributes a created PDF: its stored record is marked published, so it becomes the
    /// published version that later reports continue to number from. Unknown ids give false.
    /// </summary>
    public class PdfSender : IPdfSender
    {
        public ISessionManager SessionManager { get; set; }

        public SendPdfResponse SendPdf(SendPdfRequest sendPdfRequest)
        {
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                var pdfMessage = session.Get<PdfMessage>(sendPdfRequest.PdfId);
                if (pdfMessage == null) return new SendPdfResponse { Result = false };
                pdfMessage.PublishedState = true;
                session.Update(pdfMessage);
                transaction.Commit();
            }
            return new SendPdfResponse { Result = true };
        }
    }
}
