/*
 * Outcome of an operation with success and error flags and a message; the generic form adds
 * covariant data.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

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
