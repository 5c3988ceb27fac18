/*
 * Runs one operation on each participant wrapper and folds the single results into one result that
 * carries all of them. The generic form takes wrappers typed by a data transport type and the
 * other form takes untyped wrappers; both have the same body.
 */
using System.Linq;

using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Extensions
{
    internal static class InternalParticipantWrapperExtensions
    {
        internal static IResult<IEnumerable<IResult>> MultiOperation<T>(
            this IEnumerable<IInternalParticipantWrapper<T>> wrappers, Func<IInternalParticipantWrapper<T>, IResult> @delegate) where T : IDataTransportType
        {
            // ToList runs the delegate once on every wrapper right away, even after a failure, so
            // the checks below do not run it again.
            var results = wrappers.Select(@delegate).ToList();
            // The whole result succeeds only when every single result succeeds, so an empty input
            // counts as success. Otherwise it takes the message of the first result flagged as an
            // error.
            return results.All(x => x.IsSuccess)
                ? new SuccessResult<IEnumerable<IResult>>(results)
                : new ErrorResult<IEnumerable<IResult>>(results, results.First(x => x.IsError).Message);
        }

        internal static IResult<IEnumerable<IResult>> MultiOperation(
            this IEnumerable<IInternalParticipantWrapper> wrappers, Func<IInternalParticipantWrapper, IResult> @delegate)
        {
            var results = wrappers.Select(@delegate).ToList();
            return results.All(x => x.IsSuccess)
                ? new SuccessResult<IEnumerable<IResult>>(results)
                : new ErrorResult<IEnumerable<IResult>>(results, results.First(x => x.IsError).Message);
        }
    }
}
