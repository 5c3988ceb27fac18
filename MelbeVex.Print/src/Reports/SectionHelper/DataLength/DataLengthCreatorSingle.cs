/*
 * Builds the one dataLength record used by the single-skater tables tagged asrtable and
 * qualification. Unlike the couple creator, it passes the scoreboard lengths through exactly as
 * stored, with no parsing or widening, and it also sets TVFamilyName_Length.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataLength
{
    [OrisCode(PrintTable.asrtable, PrintTable.qualification)]
    public class DataLengthCreatorSingle : IDataLengthCreator
    {
        private readonly CompetitionEvent _competitionEvent;


        public DataLengthCreatorSingle(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public IList<dataLength> CreateDataLength()
        {
            List<dataLength> dataLengthList = new List<dataLength>()
            {
                new dataLength
                {
                    // The settings strings are copied unchanged, so a null event, setting or
                    // scoreboard leaves these fields null, and a non-numeric value reaches the
                    // report as it is.
                    SCBName1_Length = _competitionEvent?.CompetitionSetting?.Scoreboard?.ScoreboardLengthLong,
                    SCBName2_Length = _competitionEvent?.CompetitionSetting?.Scoreboard?.ScoreboardLengthMedium,
                    SCBName3_Length = _competitionEvent?.CompetitionSetting?.Scoreboard?.ScoreboardLengthShort,
                    TVName1_Length = "35",
                    TVName2_Length = "18",
                    PName1_Length = "35",
                    PName2_Length = "18",
                    WName_Length = "25",
                    WFName_Length = "25",
                    TVFamilyName_Length = "18"
                }
            };

            return dataLengthList;
        }
    }
}
