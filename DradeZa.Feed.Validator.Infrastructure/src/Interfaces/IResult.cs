/*
 * Defines an outcome with success and error flags and a message, plus a variant that adds
 * covariant data.
 */
namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IResult
    {
        bool IsSuccess { get; }
        bool IsError { get; }
        string Message { get; }
    }

    public interface IResult<out TDataType> : IResult
    {
        TDataType Data { get; }
    }
}
