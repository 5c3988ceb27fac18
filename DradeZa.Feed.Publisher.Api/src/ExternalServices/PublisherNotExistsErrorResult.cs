using DradeZa.Feed.Infrastructure.ResultTypes;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    /// <summary>
    /// Failure because no publisher is registered for the transport type of the message.
    /// </summary>
    public class PublisherNotExistsErrorResult<TDataType> : ErrorResult<TDataType>
    {
        public PublisherNotExistsErrorResult(string message) : base(message)
        {
        }
    }
}
