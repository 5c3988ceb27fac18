/*
 * Extends ICode with the Environment value a staging code belongs to.
 */
using Environment = DradeZa.Feed.Infrastructure.Models.Environment;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IStaging : ICode
{
    Environment Environment { get; }
}
