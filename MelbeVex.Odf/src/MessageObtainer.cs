/*
 * Reads stored ODF messages from the database and maps each row to an OdfMessageHeader.
 * GetMessages returns one page of headers, filtered by a substring of the message type and by
 * publish state. GetMessagesCount applies the same two filters without paging to give the total
 * row count. Each call opens and closes its own session and transaction, so the calls share no
 * state.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Odf;
using NHibernate.Criterion;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf;

public class MessageObtainer : IMessageObtainer
{
    /// <summary>
    /// Both properties must be set before either method runs; neither is assigned or null-checked
    /// here.
    /// </summary>
    public IMapper Mapper { get; set; }
    public ISessionManager SessionManager { get; set; }

    /// <summary>
    ///     Get a list of messages
    /// </summary>
    public IEnumerable<OdfMessageHeader> GetMessages(GetOdfMessageRequest request)
    {
        GetOdfMessageRequest.OdfSelection selection = request.Selection;

        // Because the method uses yield return, this session opens only when the caller starts
        // enumerating, and the commit below runs only after the last item has been read.
        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            // A null TypeFilter interpolates as an empty string, so the pattern becomes "%%",
            // which matches any non-null type.
            var query = session.QueryOver<OdfMessage>()
                .Where(
                    Restrictions.On<OdfMessage>(m => m.OdfMessageType)
                        .IsLike($"%{request.TypeFilter}%")
                );

            // A PageSize of zero or less turns paging off and returns every match; otherwise
            // PageIndex 2 with PageSize 20 skips 40 rows and takes 20.
            if (request.PageSize > 0)
            {
                query = query
                    .Skip(request.PageIndex * request.PageSize)
                    .Take(request.PageSize)
                    .Clone();
            }

            // Any selection other than these two adds no publish filter.
            switch (selection)
            {
                case GetOdfMessageRequest.OdfSelection.SendMessages:
                    query = query.Where(message => message.MessageIsPublished);
                    break;
                case GetOdfMessageRequest.OdfSelection.UnsendMessages:
                    query = query.Where(message => !message.MessageIsPublished);
                    break;
            }

            var dbItems = query.List();

            foreach (var dbItem in dbItems)
            {
                yield return Mapper.Map<OdfMessageHeader>(dbItem);
            }

            transaction.Commit();
        }
    }

    /// <summary>
    ///     Get the count of messages
    /// </summary>
    public int GetMessagesCount(GetOdfMessageRequest request)
    {
        GetOdfMessageRequest.OdfSelection selection = request.Selection;

        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            // Uses the same publish and type filters as GetMessages but no Skip or Take, so the
            // count covers all pages.
            var query = session.QueryOver<OdfMessage>();

            if (selection == GetOdfMessageRequest.OdfSelection.SendMessages)
            {
                query = query.Where(message => message.MessageIsPublished);
            }
            else if (selection == GetOdfMessageRequest.OdfSelection.UnsendMessages)
            {
                query = query.Where(message => !message.MessageIsPublished);
            }

            var result = query
                .Where(
                    Restrictions.On<OdfMessage>(m => m.OdfMessageType)
                        .IsLike($"%{request.TypeFilter}%")
                )
                .RowCount();

            // Rolling back ensures nothing done in this session is written.
            transaction.Rollback();

            return result;
        }
    }
}
