/*
 * Checks that Csv<T> writes columns in the order given by ExtendedDataMember.Order rather than by
 * declaration order. It also checks number formatting in the contract's culture, leaving out
 * columns tied to a sport that was not asked for, and taking the file name from the contract name.
 */
using CsvSerializer.BusinessObjects;
using CsvSerializer.Dto;
using Xunit;

namespace Feed.Tests
{
    public class CsvSerializerTests
    {
        /// <summary>
        /// The fr-FR culture makes the decimal separator a comma, so 71.5 with format "0.00" is
        /// written as "71,50".
        /// </summary>
        [ExtendedDataContract(Name = "Results", Culture = "fr-FR")]
        public class ResultRow
        {
            [ExtendedDataMember(Name = "Score", Order = 2, NumberFormat = "0.00")]
            public double Score { get; set; }

            [ExtendedDataMember(Name = "Name", Order = 1)]
            public string Name { get; set; }

            /// <summary>
            /// Jumps is tagged with Sport "SKI", so it appears only when a call passes that sport.
            /// </summary>
            [ExtendedDataMember(Name = "Jumps", Order = 3, Sport = "SKI")]
            public int Jumps { get; set; }
        }

        [Fact]
        public void SerializeToString_OrdersColumnsFormatsNumbersAndFiltersBySport()
        {
            var csv = new Csv<ResultRow>();
            csv.DataList.Add(new ResultRow { Name = "Anna", Score = 71.5, Jumps = 2 });
            csv.DataList.Add(new ResultRow { Name = null, Score = 3, Jumps = 1 });

            // The argument wraps every value in double quotes, and the null Name comes out as "".
            var withoutSport = csv.SerializeToString("\"");
            // With sport "SKI", Jumps joins as the third column, and the header-only output has no
            // quotes and no trailing newline.
            var withSport = csv.SerializeHeaderOnly(sport: "SKI");

            Assert.Equal("\"Name\";\"Score\"\r\n\"Anna\";\"71,50\"\r\n\"\";\"3,00\"\r\n".Replace("\r\n", System.Environment.NewLine), withoutSport);
            Assert.Equal("Name;Score;Jumps", withSport);
            // The file name is the contract Name "Results" with ".csv" appended.
            Assert.Equal("Results.csv", csv.Filename);
        }

        [Fact]
        public void SerializeBodyOnly_WithoutBrackets_KeepsValueWithSemicolonInOneColumn()
        {
            var csv = new Csv<ResultRow>();
            csv.DataList.Add(new ResultRow { Name = "Berg; Anna", Score = 1 });

            // Without brackets, only the Name that contains the ";" separator is quoted, so it
            // stays one column, while "1,00" is left bare.
            Assert.Equal("\"Berg; Anna\";1,00" + System.Environment.NewLine, csv.SerializeBodyOnly());
        }
    }
}
