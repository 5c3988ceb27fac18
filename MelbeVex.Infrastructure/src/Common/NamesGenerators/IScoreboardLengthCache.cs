/*
 * Contract that stores and returns the scoreboard name lengths as one ScoreboardLengthDto, through
 * a matching getter and setter.
 */
namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface IScoreboardLengthCache
{
    ScoreboardLengthDto GetLengthScoreboardNames();
    void SetLengthScoreboardNames(ScoreboardLengthDto scoreboardLengthDto);
}
