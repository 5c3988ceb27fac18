/*
 * Holds short, medium and long scoreboard length strings for one CompetitionSetting. The
 * parameterless constructor leaves the setting null, and the other constructor sets only the
 * setting.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Scoreboard
{
	public class ScoreboardCompetition : DomainObject<int>
	{
		public virtual CompetitionSetting CompetitionSetting { get; set; }

		public virtual string ScoreboardLengthShort { get; set; }

		public virtual string ScoreboardLengthLong { get; set; }

		public virtual string ScoreboardLengthMedium { get; set; }

		public ScoreboardCompetition()
		{
		}

		public ScoreboardCompetition(CompetitionSetting competitionSetting)
		{
			CompetitionSetting = competitionSetting;
		}
	}
}
