/*
 * Collects shared string constants for message entity codes, each value spelled the same as its
 * identifier. Because they are const fields, their values are copied into every referencing
 * assembly at compile time, so a changed value takes effect elsewhere only after those assemblies
 * are rebuilt. Keeping value and identifier identical lets a reader find a string's constant by
 * its text.
 */
namespace MelbeVex.Odf.Schema
{
	/// <summary>
	/// A static class cannot be instantiated or inherited; members are read as
	/// OdfEntityDictionary.NAME.
	/// </summary>
	public static class OdfEntityDictionary
	{
		/// <summary>
		/// BASE and BASE_TOT are separate full strings, as are the other stem and suffix pairs
		/// here, such as DEDUCTION and DEDUCTION_DESC; none is built by joining pieces.
		/// </summary>
		public const string BASE = "BASE";
		public const string BASE_TOT = "BASE_TOT";
		public const string CATEGORY = "CATEGORY";
		public const string CLUB = "CLUB";
		public const string COACH = "COACH";
		public const string COMPETITOR = "COMPETITOR";
		public const string COMPLETE = "COMPLETE";
		public const string COMPONENT = "COMPONENT";
		public const string CURRENT = "CURRENT";
		public const string DEDUCTION = "DEDUCTION";
		public const string DEDUCTION_DESC = "DEDUCTION_DESC";
		public const string DISCIP = "DISCIP";
		public const string DISPLAY = "DISPLAY";
		public const string EAM = "EAM";
		public const string EC = "EC";
		public const string ECM = "ECM";
		public const string ELEMENT = "ELEMENT";
		public const string ELEMENT_CODE = "ELEMENT_CODE";
		/// <summary>
		/// ELEMENT_CODE_FREE and ELEMENT_CODE_SHORT share a stem and differ only by a _FREE or
		/// _SHORT ending, as do the RHYTHM_MUSICAL, RHYTHM_TYPE and TRANSITION_CODE pairs below.
		/// </summary>
		public const string ELEMENT_CODE_FREE = "ELEMENT_CODE_FREE";
		public const string ELEMENT_CODE_SHORT = "ELEMENT_CODE_SHORT";
		public const string ELEMENT_DESC = "ELEMENT_DESC";
		public const string ELEMENT_TRIMIN = "ELEMENT_TRIMIN";
		public const string ELEMENT_TRIMOUT = "ELEMENT_TRIMOUT";
		public const string ENTRY = "ENTRY";
		public const string ENTRY_ORDER = "ENTRY_ORDER";
		public const string ER = "ER";
		/// <summary>
		/// ER_EXTENDED and EUE_EXTENDED each pair a bare code with an _EXTENDED form; ODF_EXTENDED
		/// has no bare partner here.
		/// </summary>
		public const string ER_EXTENDED = "ER_EXTENDED";
		public const string EUE = "EUE";
		public const string EUE_EXTENDED = "EUE_EXTENDED";
		public const string EVENT = "EVENT";
		public const string EXECUTION_TIME = "EXECUTION_TIME";
		public const string FACTOR = "FACTOR";
		public const string FACTOR_FLAG = "FACTOR_FLAG";
		public const string FINISH_TIME = "FINISH_TIME";
		public const string FINISHED = "FINISHED";
		public const string FNR = "FNR";
		/// <summary>
		/// FROM_RANK pairs with TO_RANK further down.
		/// </summary>
		public const string FROM_RANK = "FROM_RANK";
		public const string GOE = "GOE";
		public const string GROUP = "GROUP";
		public const string ICE = "ICE";
		public const string IFPOINTS = "IFPOINTS";
		public const string IFRANK = "IFRANK";
		public const string INFO = "INFO";
		public const string IRM = "IRM";
		public const string JUDGE = "JUDGE";
		public const string JUDGES = "JUDGES";
		public const string JUDGES_SCORES_SEND = "JUDGES_SCORES_SEND";
		public const string LAST_COMP = "LAST_COMP";
		public const string LIVE_SCORE = "LIVE_SCORE";
		public const string MUSIC = "MUSIC";
		public const string NEXT = "NEXT";
		public const string ODF_EXTENDED = "ODF_EXTENDED";
		public const string ON_ICE = "ON_ICE";
		public const string PB = "PB";
		public const string POINTS = "POINTS";
		public const string QUAL_POINTS = "QUAL_POINTS";
		public const string QUAL_RULE = "QUAL_RULE";
		public const string QUALIFICATION = "QUALIFICATION";
		public const string RANK_ORDER = "RANK_ORDER";
		public const string RANK_PTS = "RANK_PTS";
		public const string RANK_WLD = "RANK_WLD";
		public const string REFEREE = "REFEREE";
		public const string RESURFACING = "RESURFACING";
		/// <summary>
		/// REVIEW_FINISHED, REVIEW_REQUESTED and REVIEW_STATUS share a REVIEW_ prefix that
		/// UNDER_REVIEW does not have.
		/// </summary>
		public const string REVIEW_FINISHED = "REVIEW_FINISHED";
		public const string REVIEW_REQUESTED = "REVIEW_REQUESTED";
		public const string REVIEW_STATUS = "REVIEW_STATUS";
		public const string RHYTHM_MUSICAL_FREE = "RHYTHM_MUSICAL_FREE";
		public const string RHYTHM_MUSICAL_SHORT = "RHYTHM_MUSICAL_SHORT";
		public const string RHYTHM_TYPE_FREE = "RHYTHM_TYPE_FREE";
		public const string RHYTHM_TYPE_SHORT = "RHYTHM_TYPE_SHORT";
		public const string SB = "SB";
		public const string SB_ORDER = "SB_ORDER";
		public const string SB_RANK = "SB_RANK";
		public const string SCORE_DONE = "SCORE_DONE";
		/// <summary>
		/// START_RECORDING, START_TIME, STARTED, STARTERS and STARTLIST all begin with START, so
		/// only a whole-string comparison tells them apart.
		/// </summary>
		public const string START_RECORDING = "START_RECORDING";
		public const string START_TIME = "START_TIME";
		public const string STARTED = "STARTED";
		public const string STARTERS = "STARTERS";
		public const string STARTLIST = "STARTLIST";
		public const string STATUS = "STATUS";
		public const string TEAM = "TEAM";
		public const string TEAM_ORDER = "TEAM_ORDER";
		public const string TECHNICAL_PANEL_READY = "TECHNICAL_PANEL_READY";
		public const string TO_BEAT = "TO_BEAT";
		public const string TO_RANK = "TO_RANK";
		public const string TOT = "TOT";
		public const string TRANSITION_CODE_FREE = "TRANSITION_CODE_FREE";
		public const string TRANSITION_CODE_SHORT = "TRANSITION_CODE_SHORT";
		public const string UI = "UI";
		public const string UNDER_REVIEW = "UNDER_REVIEW";
		public const string WARMUP = "WARMUP";
		public const string WD = "WD";
		public const string Y = "Y";
	}
}
