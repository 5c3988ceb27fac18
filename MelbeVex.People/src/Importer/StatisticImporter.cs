/*
 * Builds a Statistic of season bests, personal bests and world ranking values from the EventEntry
 * children of one registered-event element. Each entry of type ENTRY is offered to four setters.
 * Each setter acts only on its own Code and otherwise returns the statistic unchanged, so a later
 * entry with the same code and position overwrites an earlier one. A null element, or one whose
 * values all stay zero, gives null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.People.Importer
{
    public class StatisticImporter : IStatisticImporter
    {
        public Statistic GetStatistic(XElement registeredEventNodes)
        {
            if (registeredEventNodes == null)
            {
                return null;
            }

            // The junior flag applies to the whole element: when the Event attribute contains
            // JUNIOR in any case, world rank values go to the junior fields.
            bool isJunior = registeredEventNodes.Attribute("Event")?.Value?.ToUpper().Contains("JUNIOR") ?? false;

            Statistic statistic = new Statistic();
            foreach (XElement eventEntryNode in registeredEventNodes.Elements("EventEntry"))
            {
                string type = eventEntryNode.Attribute("Type")?.Value;
                string code = eventEntryNode.Attribute("Code")?.Value;
                string pos = eventEntryNode.Attribute("Pos")?.Value;
                string value = eventEntryNode.Attribute("Value")?.Value;

                // Entries of any other type, or with no Type attribute, are ignored.
                if (type != null && type.ToUpper().Equals("ENTRY"))
                {
                    statistic = SetSeasonBest(statistic, code, value, pos);
                    statistic = SetPersonalBest(statistic, code, value, pos);
                    statistic = SetWorldRank(statistic, code, value, isJunior);
                    statistic = SetWorldRankPoints(statistic, code, value, isJunior);
                }
            }

            statistic = CheckZeros(statistic);
            return statistic;
        }

        /// <summary>
        /// Returns null when all ten values are zero, so an element with no usable entries, or only
        /// unparsable values, yields no statistic.
        /// </summary>
        private static Statistic CheckZeros(Statistic statistic)
        {
            if (statistic.SeasonBestShort == 0 &&
                statistic.SeasonBestFree == 0 &&
                statistic.SeasonBestTotal == 0 &&
                statistic.PersonalBestShort == 0 &&
                statistic.PersonalBestFree == 0 &&
                statistic.PersonalBestTotal == 0 &&
                statistic.WorldRank == 0 &&
                statistic.WorldRankPoints == 0 &&
                statistic.WorldRankJunior == 0 &&
                statistic.WorldRankPointsJunior == 0)
            {
                return null;
            }

            return statistic;
        }

        /// <summary>
        /// Removes commas as thousands separators, then parses with en-US rules that allow only a
        /// decimal point; "1,234.56" becomes 1234.56. A value that still fails, such as one with a
        /// sign, becomes 0.
        /// </summary>
        private static decimal ParseDecimalValue(string value)
        {
            value = value.Replace(",", "");
            if (!decimal.TryParse(value, NumberStyles.AllowDecimalPoint, new CultureInfo("en-US"), out decimal tmpDecimalValue))
            {
                tmpDecimalValue = 0;
            }

            return tmpDecimalValue;
        }

        /// <summary>
        /// Uses the same comma removal, with NumberStyles.Integer allowing surrounding white space
        /// and a leading sign; "1,024" gives 1024, while "12.5" fails and gives 0.
        /// </summary>
        private static int ParseIntegerValue(string value)
        {
            value = value.Replace(",", "");
            if (!int.TryParse(value, NumberStyles.Integer, new CultureInfo("en-US"), out int tmpIntValue))
            {
                tmpIntValue = 0;
            }

            return tmpIntValue;
        }

        private static Statistic SetPersonalBest(Statistic statistic, string code, string value, string pos)
        {
            bool isPb = code != null && code.ToUpper().Equals("PB");
            if (pos == null || code == null || !isPb)
            {
                return statistic;
            }

            decimal decimalValue = ParseDecimalValue(value);

            // The position selects the segment: "2" is short, "1" is free and "0" is total; any
            // other position is ignored.
            if (pos.Equals("2"))
            {
                statistic.PersonalBestShort = decimalValue;
            }
            else if (pos.Equals("1"))
            {
                statistic.PersonalBestFree = decimalValue;
            }
            else if (pos.Equals("0"))
            {
                statistic.PersonalBestTotal = decimalValue;
            }

            return statistic;
        }

        private static Statistic SetSeasonBest(Statistic statistic, string code, string value, string pos)
        {
            bool isSb = code != null && code.ToUpper().Equals("SB");
            if (pos == null || code == null || !isSb)
            {
                return statistic;
            }

            decimal decimalValue = ParseDecimalValue(value);
            // Uses the same position codes as SetPersonalBest.
            if (pos.Equals("2"))
            {
                statistic.SeasonBestShort = decimalValue;
            }
            else if (pos.Equals("1"))
            {
                statistic.SeasonBestFree = decimalValue;
            }
            else if (pos.Equals("0"))
            {
                statistic.SeasonBestTotal = decimalValue;
            }

            return statistic;
        }

        /// <summary>
        /// Ranks are parsed as integers, unlike rank points, which are decimals; the position is
        /// not used.
        /// </summary>
        private static Statistic SetWorldRank(Statistic statistic, string code, string value, bool isJunior)
        {
            bool isRankWld = code != null && code.ToUpper().Equals("RANK_WLD");
            if (code == null || !isRankWld)
            {
                return statistic;
            }

            int intValue = ParseIntegerValue(value);
            if (isJunior)
            {
                statistic.WorldRankJunior = intValue;
            }
            else
            {
                statistic.WorldRank = intValue;
            }

            return statistic;
        }

        private static Statistic SetWorldRankPoints(Statistic statistic, string code, string value, bool isJunior)
        {
            bool isRankPts = code != null && code.ToUpper().Equals("RANK_PTS");
            if (code == null || !isRankPts)
            {
                return statistic;
            }

            decimal decimalValue = ParseDecimalValue(value);
            if (isJunior)
            {
                statistic.WorldRankPointsJunior = decimalValue;
            }
            else
            {
                statistic.WorldRankPoints = decimalValue;
            }

            return statistic;
        }
    }
}
