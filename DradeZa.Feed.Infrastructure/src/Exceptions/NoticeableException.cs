/*
 * Abstract base for exceptions that carry a Severity, a Title and a Description besides the usual
 * message. All four constructors check title and description with EnsureThat before storing them,
 * so a constructed instance never holds an empty or whitespace title or description. The overloads
 * differ only in what they hand to the Exception base: nothing, a message, a message with an inner
 * exception, or serialization data.
 */
using System;
using System.Runtime.Serialization;
using EnsureThat;

namespace DradeZa.Feed.Infrastructure.Exceptions;

public abstract class NoticeableException : Exception
{
    protected NoticeableException(
        Severity severity,
        string title,
        string description
    )
    {
        // The checks run after the base constructor. When one fails, EnsureThat's exception is
        // thrown from the constructor and no instance of this type is produced.
        Ensure.That(title, nameof(title)).IsNotEmptyOrWhiteSpace();
        Ensure.That(description, nameof(description)).IsNotEmptyOrWhiteSpace();

        Severity = severity;
        Title = title;
        Description = description;
    }

    protected NoticeableException(
        Severity severity,
        string title,
        string description,
        string message
    ) : base(message)
    {
        Ensure.That(title, nameof(title)).IsNotEmptyOrWhiteSpace();
        Ensure.That(description, nameof(description)).IsNotEmptyOrWhiteSpace();

        Severity = severity;
        Title = title;
        Description = description;
    }

    protected NoticeableException(
        Severity severity,
        string title,
        string description,
        string message,
        Exception innerException
    ) : base(
        message,
        innerException
    )
    {
        Ensure.That(title, nameof(title)).IsNotEmptyOrWhiteSpace();
        Ensure.That(description, nameof(description)).IsNotEmptyOrWhiteSpace();

        Severity = severity;
        Title = title;
        Description = description;
    }

    /// <summary>
    /// Severity, title and description come from the parameters, not from info, so a deriving class
    /// must supply them itself.
    /// </summary>
    protected NoticeableException(
        Severity severity,
        string title,
        string description,
        SerializationInfo info,
        StreamingContext context
    ) : base(
        info,
        context
    )
    {
        Ensure.That(title, nameof(title)).IsNotEmptyOrWhiteSpace();
        Ensure.That(description, nameof(description)).IsNotEmptyOrWhiteSpace();

        Severity = severity;
        Title = title;
        Description = description;
    }

    /// <summary>
    /// These get-only properties are assigned only in the constructors.
    /// </summary>
    public Severity Severity { get; }
    public string Title { get; }
    public string Description { get; }
}
