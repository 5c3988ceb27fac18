/*
 * Formats a person or couple as a display name by passing the name parts and a format code to the
 * names generator's expression analyzer. It records whether the last formatted name was truncated,
 * so subclasses can read that after each call.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.ScoreBoard.Helper;

public abstract class AScoreboardName
{
    protected readonly OutputNamesType OutputNamesType;
    protected ScoreboardNamesGenerator ScoreboardNamesGenerator { get; }
    protected bool AddTruncationFlag;

    protected AScoreboardName(ScoreboardNamesGenerator scoreboardNamesGenerator, OutputNamesType outputNameType)
    {
        OutputNamesType = outputNameType;
        ScoreboardNamesGenerator = scoreboardNamesGenerator;
    }

    protected string GenerateName(Person person, string code)
    {
        var result = ScoreboardNamesGenerator.ScoreboardNameExpressionAnalyzer.CalcExp_FormatName(code,
            person.LastName ?? string.Empty,
            person.FirstName ?? string.Empty, person.Nation?.NocCode, out var truncationFlag);
        // The flag is overwritten on every call, so it describes only the most recent name.
        AddTruncationFlag = truncationFlag;
        return result;
    }

    protected string GenerateName(Couple couple, string code)
    {
        // The lady comes first, then the man, joined by " / ". The man's call runs last, so
        // afterwards AddTruncationFlag reflects only his name.
        return GenerateName(couple.Lady, code)+ " / "+ GenerateName(couple.Man, code);
    }

}
