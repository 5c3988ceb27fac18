/*
 * Builds the display names shown on the scoreboard for single skaters, couples, teams and
 * synchronized teams, and turns scores, deductions, ranks and birthdates into invariant-culture
 * strings. AScoreboardName keeps the requested name length (long, medium or short) and the names
 * generator, and its GenerateName passes a format code and the person's name parts to the
 * generator's expression analyzer. ScoreboardGeneralName is a competitor visitor that first looks
 * for a stored name keyed by the generator's runtime type name and otherwise builds one.
 * GenerateName records whether the last result was truncated in a field that the visitor reads
 * right after the call to decide whether to append "*".
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;
using System;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;



namespace MelbeVex.FederationScoreBoard.Helper
{
    /// <summary>
    /// Base for scoreboard name builders: subclasses pick a format code and call GenerateName, then
    /// read AddTruncationFlag before making any further GenerateName call.
    /// </summary>
    public abstract class AScoreboardName
    {
        protected readonly OutputNamesType OutputNamesType;

        protected ScoreboardNamesGenerator ScoreboardNamesGenerator { get; }

        /// <summary>
        /// Overwritten by every GenerateName call, so it only describes the most recently generated
        /// name.
        /// </summary>
        protected bool AddTruncationFlag;

        protected AScoreboardName(ScoreboardNamesGenerator scoreboardNamesGenerator,
             OutputNamesType outputNameType)
        {
            OutputNamesType = outputNameType;
            ScoreboardNamesGenerator = scoreboardNamesGenerator;
        }

        /// <summary>
        /// A null last or first name is sent as an empty string, and a missing nation sends a null
        /// NOC code, so a person without a nation still gets a name.
        /// </summary>
        protected string GenerateName(Person person, string code)
        {
            var result = ScoreboardNamesGenerator.ScoreboardNameExpressionAnalyzer.CalcExp_FormatName
                (code, person.LastName ?? string.Empty, person.FirstName ?? string.Empty, person.Nation?.NocCode, out var isTruncated);
            AddTruncationFlag = isTruncated;
            return result;
        }

        /// <summary>
        /// Lady first, then Man, joined by " / ". Because the Man's half is generated last,
        /// AddTruncationFlag afterwards reflects only his name: if the lady is truncated and the
        /// man is not, the flag is false.
        /// </summary>
        protected string GenerateName(Couple couple, string code)
        {
            return GenerateName(couple.Lady, code) + " / " + GenerateName(couple.Man, code);
        }
    }

    internal static class FormatExtensions
    {
        /// <summary>
        /// Zero gives an empty cell. Otherwise the leading '-' is a literal in the format, so a
        /// stored deduction of 1.5 prints as "-1.50".
        /// </summary>
        public static string FormatDeduction(this decimal value)
        {
            return value == 0
                ? string.Empty
                : value.ToString("-#0.00", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero points print as an empty cell; any other value uses the score format.
        /// </summary>
        public static string FormatPoints(this decimal value)
        {
            return value == 0
                ? string.Empty
                : value.FormatScore();
        }

        /// <summary>
        /// Rank 0 prints as an empty string; other ranks print as plain integers.
        /// </summary>
        public static string FormatRank(this int rank)
        {
            return rank == 0 ? "" : rank.ToString();
        }

        /// <summary>
        /// "##0.00" always keeps two decimals and at least one integer digit: 0 gives "0.00" and
        /// 123.456 gives "123.46".
        /// </summary>
        public static string FormatScore(this decimal value)
        {
            return value.ToString("##0.00", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    public static class ScoreboardFormatExtension
    {
        /// <summary>
        /// Unlike FormatDeduction, zero prints as "0.00". Math.Abs makes the sign of the stored
        /// value irrelevant: both 2 and -2 print as "-2.00".
        /// </summary>
        public static string ToScbDeduction(this decimal value)
        {
            return value == 0
                ? "0.00"
                : Math.Abs(value).ToString("-#0.00", System.Globalization.CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Same output as FormatPoints: empty for zero, otherwise two decimals.
        /// </summary>
        public static string ToScbScore(this decimal value)
        {
            return value == 0
                ? string.Empty
                : value.ToString("##0.00", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unlike FormatRank, 0 prints as "0" rather than an empty string.
        /// </summary>
        public static string ToScbRank(this int value)
        {
            return value.ToString("#0", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A missing birthdate gives an empty string; otherwise year-month-day, for example
        /// "2005-03-09".
        /// </summary>
        public static string ToScbBirthdate(this DateTime? value)
        {
            return value != null
                ? ((DateTime)value).ToString("yyyy-MM-dd")
                : "";
        }
    }
    /// <summary>
    /// Visitor that gives each kind of competitor a name at the length chosen by OutputNamesType;
    /// an OutputNamesType value outside the three known ones throws ArgumentOutOfRangeException.
    /// </summary>
    public class ScoreboardGeneralName : AScoreboardName, ICompetitorVisitor<string>
    {
        public ScoreboardGeneralName(ScoreboardNamesGenerator scoreboardNamesGenerator,
          OutputNamesType outputNamesType) : base(scoreboardNamesGenerator, outputNamesType)
        {
        }

        public string Visit(Single single)
        {
            return GetPersonName(single.Person);
        }
        public string Visit(Couple couple)
        {
            return GetCoupleName(couple);
        }

        public string Visit(Team team)
        {
            return GetTeamName(team);
        }

        public string Visit(SynchronizedTeam synchronizedTeam)
        {
            return GetSynchronizedTeamName(synchronizedTeam);
        }

        /// <summary>
        /// Order of precedence: a non-empty stored name (unless GeneratedOnly), then "Last First"
        /// in additional-language mode, then a name generated from a format code that ends in the
        /// configured length.
        /// </summary>
        public string GetPersonName(Person person)
        {
            var name = string.Empty;
            // The key is the generator's runtime type name, so a subclass of the generator reads a
            // different entry.
            if (person.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
            {
                name = OutputNamesType switch
                {
                    OutputNamesType.LongName => person.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName,
                    OutputNamesType.MediumName => person.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName,
                    OutputNamesType.ShortName => person.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }

            // When GeneratedOnly is set, a stored name is ignored even if present.
            if (!ScoreboardNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(name))
                return name;

            if (ScoreboardNamesGenerator.AdditionalLanguageMode())
                return person.LastName + " " + person.FirstName;

            // The length is appended to the format code, so a LongLength of 30 gives codes such as
            // "NvL30" or "NV.L30".
            var length = ScoreboardNamesGenerator.LengthCache.GetLengthScoreboardNames();

            switch (OutputNamesType)
            {
                case OutputNamesType.LongName:

                    // Names that fit within the long length use the "NvL"/"vNL" codes; longer ones
                    // switch to the "NV.L"/"V.NL" codes. Olympic mode chooses between each pair.
                    if (CheckShortingRule(person, length.LongLength))
                    {
                        name = ScoreboardNamesGenerator.OlympicNamesMode()
                            ? GenerateName(person, "NvL" + length.LongLength.ToString())
                            : GenerateName(person, "vNL" + length.LongLength.ToString());
                    }
                    else
                    {
                        name = ScoreboardNamesGenerator.OlympicNamesMode()
                            ? GenerateName(person, "NV.L" + length.LongLength.ToString())
                            : GenerateName(person, "V.NL" + length.LongLength.ToString());
                    }

                    // The asterisk is added only when truncation marking is enabled and the
                    // GenerateName call just made reported truncation.
                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                        return name + "*";
                    break;
                case OutputNamesType.MediumName:
                    name = GenerateName(person, "NV.L" + length.MediumLength.ToString());
                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                        return name + "*";
                    break;
                case OutputNamesType.ShortName:
                    name = GenerateName(person, "NV.L" + length.ShortLength.ToString());
                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                        return name + "*";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return name;
        }

        /// <summary>
        /// True when "First Last" is strictly shorter than the limit: "Anna Berg" (9 characters)
        /// passes for a limit of 20 but fails for a limit of 9.
        /// </summary>
        private static bool CheckShortingRule(Person person, int length)
        {
            var countName = person.FirstName + " " + person.LastName;
            return countName.Length < length;
        }

        /// <summary>
        /// Unlike GetPersonName, a stored couple name is used whenever it is non-empty and
        /// GeneratedOnly is off; otherwise the name is built, and additional-language mode builds
        /// it from each partner's GetPersonName, so stored person names still apply.
        /// </summary>
        private string GetCoupleName(Couple couple)
        {
            string name = null;
            if (couple.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
            {
                name = OutputNamesType switch
                {
                    OutputNamesType.LongName => couple.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName,
                    OutputNamesType.MediumName => couple.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName,
                    OutputNamesType.ShortName => couple.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
            if (ScoreboardNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(name))
            {
                if (ScoreboardNamesGenerator.AdditionalLanguageMode())
                    return GetPersonName(couple.Lady) + " / " + GetPersonName(couple.Man);

                var length = ScoreboardNamesGenerator.LengthCache.GetLengthScoreboardNames();

                switch (OutputNamesType)
                {
                    case OutputNamesType.LongName:

                        // The long couple name always uses "NvL", whatever the Olympic mode
                        // setting.
                        name = GenerateName(couple, "NvL" + length.LongLength.ToString());
                        if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                            return name + "*";
                        break;
                    case OutputNamesType.MediumName:
                        name = GenerateName(couple, "NV.L" + length.MediumLength.ToString());
                        if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                            return name + "*";
                        break;
                    case OutputNamesType.ShortName:
                        name = GenerateName(couple, "NV.L" + length.ShortLength.ToString());
                        if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                            return GenerateName(couple, "NV.L" + length.ShortLength.ToString()) + "*";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return name;
        }

        /// <summary>
        /// Synchronized teams get no generated format: with no usable stored name they fall back to
        /// the competitor's own GetName.
        /// </summary>
        private string GetSynchronizedTeamName(Competitor synchronizedTeam)
        {
            string name = null;
            if (synchronizedTeam.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
            {
                name = OutputNamesType switch
                {
                    OutputNamesType.LongName => synchronizedTeam.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName,
                    OutputNamesType.MediumName => synchronizedTeam.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName,
                    OutputNamesType.ShortName => synchronizedTeam.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }

            if (ScoreboardNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(name))
            {
                name = synchronizedTeam.GetName();
            }

            return name;
        }


        /// <summary>
        /// Same rules as synchronized teams: a stored name unless GeneratedOnly is set or the name
        /// is empty, otherwise GetName.
        /// </summary>
        private string GetTeamName(Competitor team)
        {
            string name = null;
            if (team.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
            {
                name = OutputNamesType switch
                {
                    OutputNamesType.LongName => team.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName,
                    OutputNamesType.MediumName => team.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName,
                    OutputNamesType.ShortName => team.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }

            if (ScoreboardNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(name))
            {
                name = team.GetName();
            }

            return name;
        }
    }
    public class ScoreboardInformation
    {
        public string Birthdate { get; set; }

        public string Birthdate2 { get; set; }
    }
}
