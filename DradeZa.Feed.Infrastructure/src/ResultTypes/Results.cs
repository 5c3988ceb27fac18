using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.ResultTypes;

/// <summary>
/// An operation that succeeded.
/// </summary>
public class SuccessResult : IResult
{
    public SuccessResult(string message = null)
    {
        Message = message;
    }

    public bool IsSuccess => true;

    public bool IsError => false;

    public string Message { get; }
}

/// <summary>
/// An operation that succeeded, with its data.
/// </summary>
public class SuccessResult<TDataType> : SuccessResult, IResult<TDataType>
{
    public SuccessResult(TDataType data)
    {
        Data = data;
    }

    public TDataType Data { get; }
}

/// <summary>
/// An operation that failed, with the reason.
/// </summary>
public class ErrorResult : IResult
{
    public ErrorResult(string message)
    {
        Message = message;
    }

    public bool IsSuccess => false;

    public bool IsError => true;

    public string Message { get; }
}

/// <summary>
/// An operation that failed, with the reason and, where known, the data it failed on.
/// </summary>
public class ErrorResult<TDataType> : ErrorResult, IResult<TDataType>
{
    public ErrorResult(string message) : base(message)
    {
    }

    public ErrorResult(TDataType data, string message) : base(message)
    {
        Data = data;
    }

    /// <summary>
    /// Carries the reason of a failed result over to this data type.
    /// </summary>
    public ErrorResult(IResult failedResult) : base(failedResult?.Message)
    {
    }

    public TDataType Data { get; }
}

/// <summary>
/// Failure because no subscriber exists for the requested topic.
/// </summary>
public class SubscriberNotExistsErrorResult : ErrorResult
{
    public SubscriberNotExistsErrorResult(string message) : base(message)
    {
    }
}
