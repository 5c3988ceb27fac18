/*
 * Gathers the display names of one competitor into a dataNames record. The record holds two print
 * names, two television names, a television family or team name and three scoreboard names, each
 * from a generator set to truncate. A truncated name ends in '*'. Each block strips that mark and
 * sets the matching Cut field to "*", or to an empty string when the name was not cut. The three
 * generator properties must be set before the method is called.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForCompetitor
{
    public class CreatorDataNamesFromCompetitor : ICreatorDataNamesFromCompetitor
    {
        public IPrintNamesGenerator PrintNames { get; set; }
        public IScoreboardNamesGenerator ScoreboardNamesGenerator { get; set; }
        public ITelevisionNamesGenerator TelevisionNamesGenerator { get; set; }

        public dataNames CreateDataAthleteFrom(Competitor competitor)
        {
            // The scoreboard generator returns one list of typed entries; each block below takes
            // the first entry of its type.
            var outputNames = ScoreboardNamesGenerator.WithTruncation().GetNamesFrom(competitor);
            
            string? scoreboardName1;
            bool scoreboardNameCut1;
            {
                // Example: a long name "Smith-Jones*" becomes "Smith-Jones" with the cut flag
                // true. With no LongName entry the name is null, and a null character never equals
                // '*', so no cut is recorded.
                scoreboardName1 = outputNames.FirstOrDefault(x =>
                    x.OutputType == OutputNamesType.LongName)?.Content;
                scoreboardNameCut1 = outputNames.FirstOrDefault(x =>
                    x.OutputType == OutputNamesType.LongName)?.Content.Last() == '*';
                if (scoreboardNameCut1)
                {
                    scoreboardName1 = scoreboardName1?.Remove(scoreboardName1.Length - 1);
                }
            }

            string? scoreboardName2;
            bool scoreboardNameCut2;
            {
                // MediumName feeds SCBName2, and ShortName feeds SCBName3 below.
                scoreboardName2 = outputNames.FirstOrDefault(x =>
                    x.OutputType == OutputNamesType.MediumName)?.Content;
                scoreboardNameCut2 = outputNames.FirstOrDefault(x =>
                    x.OutputType == OutputNamesType.MediumName)?.Content.Last() == '*';
                if (scoreboardNameCut2)
                {
                    scoreboardName2 = scoreboardName2?.Remove(scoreboardName2.Length - 1);
                }
            }

            string? scoreboardName3;
            bool scoreboardNameCut3;
            {
                scoreboardName3 = outputNames.FirstOrDefault(x =>
                    x.OutputType == OutputNamesType.ShortName)?.Content;
                scoreboardNameCut3 = outputNames.FirstOrDefault(x =>
                    x.OutputType == OutputNamesType.ShortName)?.Content.Last() == '*';
                if (scoreboardNameCut3)
                {
                    scoreboardName3 = scoreboardName3?.Remove(scoreboardName3.Length - 1);
                }
            }

            // Single uses its person's family name, while Couple and Team use a team name; any
            // other competitor type keeps the empty string.
            string? sbTeamName = string.Empty;
            switch (competitor)
            {
                case Single single:
                    sbTeamName = TelevisionNamesGenerator.WithTruncation().GetFamilyNameFrom(single.Person);
                    break;
                case Couple couple:
                    sbTeamName = TelevisionNamesGenerator.WithTruncation().GetTeamNameFrom(couple);
                    break;
                case Team team:
                    sbTeamName = TelevisionNamesGenerator.WithTruncation().GetTeamNameFrom(team);
                    break;
            }
           
            // Each print and television name is requested twice from the truncating generator,
            // once for the '*' test and once as the value kept.
            bool printCut1 = PrintNames.WithTruncation().GetNameLongFrom(competitor).Last() == '*';
            string? printName1 = PrintNames.WithTruncation().GetNameLongFrom(competitor);

            if (printCut1)
            {                
                printName1 = printName1?.Remove(printName1.Length - 1);
            }
            
            bool printCut2 = PrintNames.WithTruncation().GetNameShortFrom(competitor).Last() == '*';
            string? printName2 = PrintNames.WithTruncation().GetNameShortFrom(competitor);

            if (printCut2)
            {
                printName2 = printName2?.Remove(printName2.Length - 1);
            }
            
            // The television checks use ?., so a null name counts as not cut and stays null.
            bool televisionNameCut1 = TelevisionNamesGenerator.WithTruncation()
                .GetNameLongFrom(competitor)?.Last() == '*';
            string? televisionName1 = TelevisionNamesGenerator.WithTruncation().GetNameLongFrom(competitor);
            if (televisionNameCut1)
            {
                televisionName1 = televisionName1?.Remove(televisionName1.Length - 1);
            }

            bool televisionNameCut2 = TelevisionNamesGenerator.WithTruncation()
                .GetNameShortFrom(competitor)?.Last() == '*';
            string? televisionName2 = TelevisionNamesGenerator.WithTruncation().GetNameShortFrom(competitor);
            if (televisionNameCut2)
            {
                televisionName2 = televisionName2?.Remove(televisionName2.Length - 1);
            }
            
            // An empty family name has no last character, so it gets no cut mark.
            bool nameCut4 = sbTeamName?.LastOrDefault() == '*';
            if (nameCut4)
            {
                sbTeamName = sbTeamName?.Remove(sbTeamName.Length - 1);
            }
            
            // Names are stored without the mark, and the separate Cut fields tell the report which
            // ones were shortened.
            return new dataNames
            {
                PName1 = printName1,
                PName1Cut = printCut1 ? "*" : string.Empty,
                PName2 = printName2,
                PName2Cut = printCut2 ? "*" : string.Empty,          
                TVName1 = televisionName1,
                TVName1Cut = televisionNameCut1 ? "*" : string.Empty,
                TVName2 = televisionName2,
                TVName2Cut = televisionNameCut2 ? "*" : string.Empty,
                TVFamilyName = sbTeamName,
                TVFamilyNameCut = nameCut4 ? "*" : string.Empty,
                SCBName1 = scoreboardName1,
                SCBName1Cut = scoreboardNameCut1 ? "*" : string.Empty,
                SCBName2 = scoreboardName2,
                SCBName2Cut = scoreboardNameCut2 ? "*" : string.Empty,
                SCBName3 = scoreboardName3,
                SCBName3Cut = scoreboardNameCut3 ? "*" : string.Empty
            };
        }
    }
}
