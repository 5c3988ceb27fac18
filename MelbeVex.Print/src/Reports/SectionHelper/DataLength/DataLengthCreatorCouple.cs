/*
 * Builds the single dataLength record that sets print field lengths for couple reports tagged with
 * PrintTable.xdatalength. The three scoreboard lengths are stored as text in the event's
 * scoreboard settings; they are parsed to integers and widened to twice their value plus three,
 * while the TV, P and W name lengths are fixed strings.
 */
using System.Collections.Generic;
using System.Globalization;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataLength
{
    [OrisCode(PrintTable.xdatalength)]
    public class DataLengthCreatorCouple : IDataLengthCreator
    {
        private readonly CompetitionEvent _competitionEvent;


        public DataLengthCreatorCouple(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public IList<dataLength> CreateDataLength()
        {
            // int.TryParse leaves the value at 0 when the chain yields null or non-numeric text,
            // so a missing setting ends up as length "3", and a setting of "10" gives 10 * 2 + 3 =
            // 23.
            int.TryParse(_competitionEvent?.CompetitionSetting?.Scoreboard?.ScoreboardLengthLong, out int scbLength1);
            int.TryParse(_competitionEvent?.CompetitionSetting?.Scoreboard?.ScoreboardLengthMedium, out int scbLength2);
            int.TryParse(_competitionEvent?.CompetitionSetting?.Scoreboard?.ScoreboardLengthShort, out int scbLength3);
        

            List<dataLength> dataLengthList = new List<dataLength>
            {
                new dataLength
                {
                    SCBName1_Length = (scbLength1 * 2 + 3).ToString(CultureInfo.InvariantCulture),
                    SCBName2_Length = (scbLength2 * 2 + 3).ToString(CultureInfo.InvariantCulture),
                    SCBName3_Length = (scbLength3 * 2 + 3).ToString(CultureInfo.InvariantCulture),
                    TVName1_Length = "21",
                    TVName2_Length = "21",
                    PName1_Length = "73",
                    PName2_Length = "39",
                    WName_Length = "25",
                    WFName_Length = "25"
                }
            };

            return dataLengthList;
        }
    }
}
