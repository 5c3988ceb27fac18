/*
 * Carries the validation result, so callers can read its details rather than only a message.
 */
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Exceptions;

public class ValidationException : Exception
{
    public IValidationResult ValidationResult { get; }

    public ValidationException(IValidationResult validationResult)
    {
        ValidationResult = validationResult;
    }
}
