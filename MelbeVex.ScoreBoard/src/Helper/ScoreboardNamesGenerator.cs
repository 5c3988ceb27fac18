/*
 * Produces short, medium and long scoreboard names for competitors and persons. Each length has
 * its own ScoreboardGeneralName, built with this generator and an output type. Competitors reach
 * that helper through Accept and persons through GetPersonName, and GetNamesFrom gathers all three
 * lengths. The mode queries read the competition properties cache.
 */
using System.Collections.Generic;

using ServiceContracts.Names;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.ScoreBoard.Helper
{
	public class ScoreboardNamesGenerator : INamesGenerator, IScoreboardNamesGenerator
	{
		#region Fields
		/// <summary>
		/// Only the cache constructor sets this field and the bool constructor leaves it null, so
		/// AdditionalLanguageMode and OlympicNamesMode need an instance made with the cache.
		/// </summary>
		private readonly ICompetitionPropertiesCache _competitionPropertiesCache;
		private readonly ScoreboardGeneralName _scoreboardLongName;
		private readonly ScoreboardGeneralName _scoreboardMediumName;
		private readonly ScoreboardGeneralName _scoreboardShortName;

		/// <summary>
		/// Starts false, and only WithTruncation assigns it, always to true.
		/// </summary>
		public bool EnableTruncation { get; private set; }
		/// <summary>
		/// Only the bool constructor sets this, and the cache constructor leaves it false.
		/// </summary>
		public bool GeneratedOnly { get; }
		/// <summary>
		/// Neither constructor assigns this or the next property, so both stay null until set
		/// through their setters.
		/// </summary>
		public IScoreboardLengthCache LengthCache { get; set; }
		public IScoreboardNameExpressionAnalyzer ScoreboardNameExpressionAnalyzer { get; set; }
		#endregion

		public ScoreboardNamesGenerator(ICompetitionPropertiesCache competitionPropertiesCache)
		{
			_competitionPropertiesCache = competitionPropertiesCache;
			// Each helper holds a reference to this instance rather than a copy of its settings,
			// so later changes such as WithTruncation are visible through that reference.
			_scoreboardShortName = new ScoreboardGeneralName(this, OutputNamesType.ShortName);
			_scoreboardMediumName = new ScoreboardGeneralName(this, OutputNamesType.MediumName);
			_scoreboardLongName = new ScoreboardGeneralName(this, OutputNamesType.LongName);
		}
		public ScoreboardNamesGenerator(bool generateOnly)
		{
			GeneratedOnly = generateOnly;
			_scoreboardShortName = new ScoreboardGeneralName(this, OutputNamesType.ShortName);
			_scoreboardMediumName = new ScoreboardGeneralName(this, OutputNamesType.MediumName);
			_scoreboardLongName = new ScoreboardGeneralName(this, OutputNamesType.LongName);
		}
        #region IScoreboardNamesGenerator Members

        public string GetNameAdditionalLanguageFrom(Person person)
        {
	        // A null LastName2 or FirstName2 becomes an empty string in the concatenation, so the
	        // separating space is always present; both missing gives " ".
	        return person.LastName2 + " " + person.FirstName2;
        }

        public string GetNameLongFrom(Competitor competitor)
        {
	        // A null competitor yields an empty string. Otherwise the competitor dispatches to the
	        // long-name helper through Accept.
	        return competitor is null ? string.Empty : competitor.Accept(_scoreboardLongName);
        }

        public string GetNameLongFrom(Person person)
        {
	        return _scoreboardLongName.GetPersonName(person);
        }

        public string GetNameMediumFrom(Competitor competitor)
        {
	        return competitor is null ? string.Empty : competitor.Accept(_scoreboardMediumName);
        }

        public string GetNameMediumFrom(Person person)
        {
	        return _scoreboardMediumName.GetPersonName(person);
        }

        public List<OutputName> GetNamesFrom(Person person)
        {
	        // The list is always ordered short, medium, long, and each entry comes from its own
	        // call.
	        return new List<OutputName>
		        {
			        new OutputName
				        {
					        Content = GetNameShortFrom(person),
					        OutputType = OutputNamesType.ShortName
				        },
			        new OutputName
				        {
					        Content = GetNameMediumFrom(person),
					        OutputType = OutputNamesType.MediumName
				        },
			        new OutputName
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
				        },
			        new OutputName
				        {
					        Content = GetNameMediumFrom(competitor),
					        OutputType = OutputNamesType.MediumName
				        },
			        new OutputName
				        {
					        Content = GetNameLongFrom(competitor),
					        OutputType = OutputNamesType.LongName
				        }
		        };
        }

        public string GetNameShortFrom(Competitor competitor)
        {
	        return competitor is null ? string.Empty : competitor.Accept(_scoreboardShortName);
        }

        public string GetNameShortFrom(Person person)
        {
	        return _scoreboardShortName.GetPersonName(person);
        }

        public INamesGenerator WithTruncation()
        {
	        // Changes and returns this same instance, so every holder of the generator gets
	        // truncation from then on, not only the caller.
	        EnableTruncation = true;
	        return this;
        }
        #endregion

        public bool AdditionalLanguageMode()
        {
	        // True for every additional language except English.
	        return _competitionPropertiesCache.AdditionalLanguage != AdditionalLanguage.English;
        }

        public bool OlympicNamesMode()
        {
	        return _competitionPropertiesCache.IsMultiSportMode;
        }
	}
}
