/*
 * Gathers a person's print, television and scoreboard names from three truncating generators into
 * one dataNames row. A name that ends in '*' is stored without that character, and "*" goes into
 * its matching Cut field instead, so each text and its truncation flag are kept apart. For
 * example, "SMITHERSON*" becomes "SMITHERSON" with Cut "*", while "SMITH" stays as it is with an
 * empty Cut. Only the name fields are filled, and callers such as the check list creators add
 * identity and nation fields afterwards.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Names;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForPerson;

public class CreatorDataNamesFromPerson : ICreatorDataNamesFromPerson
{
    public IPrintNamesGenerator PrintNames { get; set; }
    public IScoreboardNamesGenerator ScoreboardNamesGenerator { get; set; }
    public ITelevisionNamesGenerator TelevisionNamesGenerator { get; set; }

    public dataNames CreateDataAthleteFrom(Person person)
    {
        // The scoreboard generator returns a set of typed names, and each slot is picked by
        // OutputType. If a type is absent, its name is null and its Cut is empty, because a null
        // compared with '*' is false.
        var scoreboardName = ScoreboardNamesGenerator.WithTruncation().GetNamesFrom(person);
        // LastOrDefault yields '\0' for an empty string, so an empty name is kept and is never
        // treated as cut.
        var scoreBoardName1 = scoreboardName.FirstOrDefault(x => x.OutputType == OutputNamesType.LongName)?.Content;
        var scoreBoardNameCut1 = scoreboardName
            .FirstOrDefault(x => x.OutputType == OutputNamesType.LongName)?.Content.LastOrDefault() == '*';
        if (scoreBoardNameCut1)
        {
            // ..^1 drops exactly one trailing character, which is the '*' just detected.
            scoreBoardName1 = scoreBoardName1?[..^1];
        }
        
        var scoreBoardName2 = scoreboardName.FirstOrDefault(x => x.OutputType == OutputNamesType.MediumName)?.Content;
        var scoreBoardNameCut2 = scoreboardName.FirstOrDefault(x => x.OutputType == OutputNamesType.MediumName)?.Content.LastOrDefault() == '*';

        if (scoreBoardNameCut2)
        {
            scoreBoardName2 = scoreBoardName2?[..^1];
        }
        
        var scoreBoardName3 = scoreboardName.FirstOrDefault(x => x.OutputType == OutputNamesType.ShortName)?.Content;
        var scoreBoardNameCut3 = scoreboardName.FirstOrDefault(x => x.OutputType == OutputNamesType.ShortName)?.Content.LastOrDefault() == '*';

        if (scoreBoardNameCut3)
        {
            scoreBoardName3 = scoreBoardName3?[..^1];
        }
        
        // This is the same truncating television generator used later for the long and short media
        // names. Only its FamilyName entry is taken here.
        var televisionName = TelevisionNamesGenerator.WithTruncation().GetNamesFrom(person)
            .FirstOrDefault(n => n.OutputType == OutputNamesType.FamilyName)?.Content;

        // Last() is called on the returned string directly, so this step expects a non-empty print
        // name. Unlike the scoreboard lookups, it has no null or empty fallback.
        var cutPrintName = PrintNames.WithTruncation().GetNameLongFrom(person).Last() == '*';
        var longPrintName = PrintNames.WithTruncation().GetNameLongFrom(person);
        if (cutPrintName)
        {
            longPrintName = longPrintName?[..^1];
        }
        
        var cutShortName = PrintNames.WithTruncation().GetNameShortFrom(person).Last() == '*';
        var shortName = PrintNames.WithTruncation().GetNameShortFrom(person);
        if (cutShortName)
        {
            shortName = shortName?[..^1];
        }
        
        var cutMediaLong = TelevisionNamesGenerator.WithTruncation().GetNameLongFrom(person).Last() == '*';
        var mediaLong = TelevisionNamesGenerator.WithTruncation().GetNameLongFrom(person);
        if (cutMediaLong)
        {
            mediaLong = mediaLong?[..^1];
        }

        var cutMediaShort = TelevisionNamesGenerator.WithTruncation().GetNameShortFrom(person).Last() == '*';
        var mediaShort = TelevisionNamesGenerator.WithTruncation().GetNameShortFrom(person);
        if (cutMediaShort)
        {
            mediaShort = mediaShort?[..^1];
        }

        // The TV family name comes from FamilyName and is stripped of its trailing '*' the same
        // way.
        var cutFamilyname = televisionName?.Last() == '*';
        if (cutFamilyname)
        {
            televisionName = televisionName?[..^1];
        }
        
        // Each Cut field is either "*" or an empty string, never null. The name fields themselves
        // may be null wherever a lookup found nothing.
        return new dataNames
        {
            PName1 = longPrintName,
            PName1Cut = cutPrintName ? "*" : string.Empty,
            PName2 = shortName,
            PName2Cut = cutShortName ? "*" : string.Empty,
            TVName1 = mediaLong,
            TVName1Cut = cutMediaLong ? "*" : string.Empty,
            TVName2 = mediaShort,
            TVName2Cut = cutMediaShort ? "*" : string.Empty,
            TVFamilyName = televisionName,
            TVFamilyNameCut = cutFamilyname ? "*" : string.Empty,
            SCBName1 = scoreBoardName1,
            SCBName1Cut = scoreBoardNameCut1 ? "*" : string.Empty,
            SCBName2 = scoreBoardName2,
            SCBName2Cut = scoreBoardNameCut2 ? "*" : string.Empty,
            SCBName3 = scoreBoardName3,
            SCBName3Cut = scoreBoardNameCut3 ? "*" : string.Empty
        };
    }
}
