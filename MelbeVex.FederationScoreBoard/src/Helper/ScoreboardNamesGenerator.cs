/*
 * Produces short, medium and long display names for competitors and persons through three
 * ScoreboardGeneralName instances, each built with this generator and its output type. Competitor
 * names go through the competitor's Accept with the matching instance, and person names through
 * GetPersonName. It also reports modes read from the competition properties cache and offers a
 * one-way truncation switch.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Names;
using System.Collections.Generic;

namespace MelbeVex.FederationScoreBoard.Helper
{
    public class ScoreboardNamesGenerator : IScoreboardNamesGenerator
    {
        private readonly ICompetitionPropertiesCache _competitionPropertiesCache;
        /// <summary>
        /// Both constructors create one formatter per output type, so every name method has its
        /// instance.
        /// </summary>
        private readonly ScoreboardGeneralName _scoreboardLongName;
        private readonly ScoreboardGeneralName _scoreboardMediumName;
        private readonly ScoreboardGeneralName _scoreboardShortName;

        public bool EnableTruncation { get; private set; }

        public bool GeneratedOnly { get; }

        public IScoreboardLengthCache LengthCache { get; set; }
        public IScoreboardNameExpressionAnalyzer ScoreboardNameExpressionAnalyzer { get; set; }

        /// <summary>
        /// Supplies the properties cache that AdditionalLanguageMode and OlympicNamesMode read.
        /// </summary>
        public ScoreboardNamesGenerator(ICompetitionPropertiesCache competitionPropertiesCache)
        {
            _competitionPropertiesCache = competitionPropertiesCache;
            _scoreboardShortName = new ScoreboardGeneralName(this, OutputNamesType.ShortName);
            _scoreboardMediumName = new ScoreboardGeneralName(this, OutputNamesType.MediumName);
            _scoreboardLongName = new ScoreboardGeneralName(this, OutputNamesType.LongName);
        }

        /// <summary>
        /// Sets GeneratedOnly and leaves the properties cache unassigned.
        /// </summary>
        public ScoreboardNamesGenerator(bool generateOnly)
        {
            GeneratedOnly = generateOnly;
            _scoreboardShortName = new ScoreboardGeneralName(this, OutputNamesType.ShortName);
            _scoreboardMediumName = new ScoreboardGeneralName(this, OutputNamesType.MediumName);
            _scoreboardLongName = new ScoreboardGeneralName(this, OutputNamesType.LongName);
        }

        public string GetNameAdditionalLanguageFrom(Person person)
        {
            // Gives LastName2, a space, then FirstName2, so two empty parts yield a single space.
            return person.LastName2 + " " + person.FirstName2;
        }

        public string GetNameLongFrom(Competitor competitor)
        {
            // A null competitor yields an empty string without calling Accept.
            return competitor?.Accept(_scoreboardLongName) ?? string.Empty;
        }

        public string GetNameLongFrom(Person person)
        {
            return _scoreboardLongName.GetPersonName(person);
        }

        public string GetNameMediumFrom(Competitor competitor)
        {
            return competitor?.Accept(_scoreboardMediumName) ?? string.Empty;
        }

        public string GetNameMediumFrom(Person person)
        {
            return _scoreboardMediumName.GetPersonName(person);
        }

        /// <summary>
        /// Always returns three entries in short, medium, long order, each tagged with its
        /// OutputNamesType.
        /// </summary>
        public List<OutputName> GetNamesFrom(Person person)
        {
            return new List<OutputName>
            {
                new OutputName
                {
                    Content = GetNameShortFrom(person),
                    OutputType = OutputNamesType.ShortName
                }, new OutputName
                {
                    Content = GetNameMediumFrom(person),
                    OutputType = OutputNamesType.MediumName
                }, new OutputName
                {
                    Content = GetNameLongFrom(person),
                    OutputType = OutputNamesType.LongName
                }
            };
        }

        public List<OutputName> GetNamesFrom(Competitor competitor)
        {
            return new List<OutputName>
            {
                new OutputName
                {
                    Content = GetNameShortFrom(competitor),
                    OutputType = OutputNamesType.ShortName
                }, new OutputName
                {
                    Content = GetNameMediumFrom(competitor),
                    OutputType = OutputNamesType.MediumName
                }, new OutputName
                {
                    Content = GetNameLongFrom(competitor),
                    OutputType = OutputNamesType.LongName
                }
            };
        }

        public string GetNameShortFrom(Competitor competitor)
        {
            return competitor?.Accept(_scoreboardShortName) ?? string.Empty;
        }

        public string GetNameShortFrom(Person person)
        {
            return _scoreboardShortName.GetPersonName(person);
        }

        public INamesGenerator WithTruncation()
        {
            // Sets the flag on this same instance and returns it for chaining; nothing in this
            // class clears it again.
            EnableTruncation = true;
            return this;
        }

        /// <summary>
        /// Any language setting other than English enables the additional-language names.
        /// </summary>
        public bool AdditionalLanguageMode()
        {
            return _competitionPropertiesCache.AdditionalLanguage != AdditionalLanguage.English;
        }

        public bool OlympicNamesMode()
        {
            return _competitionPropertiesCache.IsMultiSportMode;
        }
    }
}
