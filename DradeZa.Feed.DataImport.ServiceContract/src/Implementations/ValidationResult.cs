/*
 * Pairs a publisher result with the validator's messages for one transport. Success, error and
 * message are read from the publisher result on each access, so that result must not be null when
 * they are read. Validation messages are copied into a list, or stay null when none were given.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using IResult = DradeZa.Feed.Infrastructure.Interfaces.IResult;

namespace DradeZa.Feed.DataImport.ServiceContract.Implementations
{
    public class ValidationResult : IValidationResult
    {
        private readonly IResult _publisherResult;

        public ValidationResult(IResult publisherResult, IEnumerable<IMessageValidationResult> validationResults)
        {
            _publisherResult = publisherResult;
            ValidationResults = validationResults?.ToList();
        }

        public bool IsSuccess => _publisherResult.IsSuccess;

        public bool IsError => _publisherResult.IsError;

        public string Message => _publisherResult.Message;
        public IList<IMessageValidationResult> ValidationResults { get; }
    }
}
