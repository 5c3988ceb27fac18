/*
 * An outcome that also carries the list of individual message findings.
 */
using System.Collections.Generic;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IValidationResult : IResult
    {
        IList<IMessageValidationResult> ValidationResults { get; }
    }
}
