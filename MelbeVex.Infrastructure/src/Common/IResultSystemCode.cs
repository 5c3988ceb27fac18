/*
 * Builds result system code strings from a segment, category or competition event at a chosen
 * Level, with ignoreTeam false when omitted; Level lists the code levels.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;

public interface IResultSystemCode
{
	/// <summary>
	/// The only overload without a Level parameter.
	/// </summary>
	string GetFrom(Segment segment, bool ignoreTeam = false);
	string GetFrom(Segment segment, Level level, bool ignoreTeam = false);
	string GetFrom(CompetitionEvent competitionEvent, Level level, bool ignoreTeam = false);
	string GetFrom(Category category, Level level, bool ignoreTeam = false);
	/// <summary>
	/// GetOnlyFrom has the same parameters as the segment and category GetFrom overloads.
	/// </summary>
	string GetOnlyFrom(Segment segment, Level level, bool ignoreTeam = false);
	string GetOnlyFrom(Category category, Level level, bool ignoreTeam = false);
	string GetCategoryLevelRscName(Category category);
}

/// <summary>
/// Values are explicit from 1 to 15, so default(Level), which is 0, matches no named member.
/// </summary>
public enum Level
{
	Discipline = 1,
	Gender = 2,
	Event = 3,
	Phase = 4,
	Unit = 5,
	Segment = 6,
	Culture = 7,
	Television = 8,
	Category = 9,
	Competition = 10,
	CompetitionEvent = 11,
	EventUnit = 12,
	Senior = 13,
	TEAM = 14,
	International = 15
}
