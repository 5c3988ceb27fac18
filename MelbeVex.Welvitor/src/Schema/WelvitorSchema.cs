/*
 * Declares the row shapes for the Welvitor TV output: each class marked ExtendedDataContract names
 * one data set, and each ExtendedDataMember gives the column name for its property. The contract
 * names match, in lower case, the WelvitorMessageType values the hub requests: tv_participants
 * once per competition, and tv_officials, tv_event_info and tv_schedule per segment.
 * tv_competitors is also requested per segment, with tv_teams added for team competitions. Every
 * column is a string, so numbers, ranks and names must already be formatted as text when a creator
 * fills a row. WelvitorSessionDto carries no contract attributes and stands apart from these data
 * sets.
 */
using CsvSerializer.BusinessObjects;

namespace MelbeVex.Welvitor.Schema
{
    /// <summary>
    /// Property names and column names differ in form (AthleteId1 is declared as 1_athlete_id,
    /// SegmentRank1 as segment1_rank), so match columns by the Name value; renaming a property
    /// alone leaves its declared column name unchanged.
    /// </summary>
    [ExtendedDataContract(Name = "tv_competitors")]
    public class WelvitorCompetitorsDto
    {
        /// <summary>
        /// Athlete columns carry the slot number as a leading prefix: 1_athlete_id, 1_long_tv_name
        /// and 1_short_tv_name share slot 1, and the 2_ columns share slot 2, giving this contract
        /// exactly two athlete slots.
        /// </summary>
        [ExtendedDataMember(Name = "1_athlete_id")]
        public string AthleteId1 { get; set; }

        [ExtendedDataMember(Name = "2_athlete_id")]
        public string AthleteId2 { get; set; }

        [ExtendedDataMember(Name = "group")]
        public string Group { get; set; }

        [ExtendedDataMember(Name = "group_start_order")]
        public string GroupStartOrder { get; set; }

        [ExtendedDataMember(Name = "irm")]
        public string Irm { get; set; }

        [ExtendedDataMember(Name = "1_long_tv_name")]
        public string LongTvName1 { get; set; }

        [ExtendedDataMember(Name = "2_long_tv_name")]
        public string LongTvName2 { get; set; }

        [ExtendedDataMember(Name = "medal")]
        public string Medal { get; set; }

        [ExtendedDataMember(Name = "music_description")]
        public string MusicDescription { get; set; }

        [ExtendedDataMember(Name = "noc_code")]
        public string NocCode { get; set; }

        [ExtendedDataMember(Name = "qualification_mark")]
        public string QualificationMark { get; set; }

        /// <summary>
        /// Segment columns put the number inside the name instead (segment1_, segment2_), and each
        /// number has a description, a rank and a score column.
        /// </summary>
        [ExtendedDataMember(Name = "segment1_description")]
        public string SegmentDescription1 { get; set; }

        [ExtendedDataMember(Name = "segment2_description")]
        public string SegmentDescription2 { get; set; }

        [ExtendedDataMember(Name = "segment1_rank")]
        public string SegmentRank1 { get; set; }

        [ExtendedDataMember(Name = "segment2_rank")]
        public string SegmentRank2 { get; set; }

        [ExtendedDataMember(Name = "segment1_score")]
        public string SegmentScore1 { get; set; }

        [ExtendedDataMember(Name = "segment2_score")]
        public string SegmentScore2 { get; set; }

        [ExtendedDataMember(Name = "1_short_tv_name")]
        public string ShortTvName1 { get; set; }

        [ExtendedDataMember(Name = "2_short_tv_name")]
        public string ShortTvName2 { get; set; }

        /// <summary>
        /// The start_ group has displaypos, order, rank and score; the total_ group repeats
        /// displaypos, rank and score and adds component_score, deductions, elements_score and
        /// segment_score.
        /// </summary>
        [ExtendedDataMember(Name = "start_displaypos")]
        public string StartDisplayPos { get; set; }

        [ExtendedDataMember(Name = "start_order")]
        public string StartOrder { get; set; }

        [ExtendedDataMember(Name = "start_rank")]
        public string StartRank { get; set; }

        [ExtendedDataMember(Name = "start_score")]
        public string StartScore { get; set; }

        [ExtendedDataMember(Name = "total_component_score")]
        public string TotalComponentScore { get; set; }

        [ExtendedDataMember(Name = "total_deductions")]
        public string TotalDeductions { get; set; }

        [ExtendedDataMember(Name = "total_displaypos")]
        public string TotalDisplayPos { get; set; }

        [ExtendedDataMember(Name = "total_elements_score")]
        public string TotalElementsScore { get; set; }

        [ExtendedDataMember(Name = "total_rank")]
        public string TotalRank { get; set; }

        [ExtendedDataMember(Name = "total_score")]
        public string TotalScore { get; set; }

        [ExtendedDataMember(Name = "total_segment_score")]
        public string TotalSegmentScore { get; set; }
    }

    /// <summary>
    /// The hub computes this data set once per segment with useCache true, as it does officials and
    /// schedule.
    /// </summary>
    [ExtendedDataContract(Name = "tv_event_info")]
    public class WelvitorEventInfoDto
    {
        [ExtendedDataMember(Name = "competition_phase")]
        public string CompetitionPhase { get; set; }

        [ExtendedDataMember(Name = "competition_status")]
        public string CompetitionStatus { get; set; }

        [ExtendedDataMember(Name = "discipline")]
        public string Discipline { get; set; }

        [ExtendedDataMember(Name = "event_code")]
        public string EventCode { get; set; }

        [ExtendedDataMember(Name = "event_unit")]
        public string EventUnit { get; set; }

        [ExtendedDataMember(Name = "gender")]
        public string Gender { get; set; }

        [ExtendedDataMember(Name = "result_status")]
        public string ResultStatus { get; set; }

        [ExtendedDataMember(Name = "venue")]
        public string Venue { get; set; }

        [ExtendedDataMember(Name = "warmup_groups")]
        public string WarmupGroups { get; set; }
    }

    /// <summary>
    /// Three columns per official: a position plus long and short TV names, with the official_
    /// prefix kept in every column name.
    /// </summary>
    [ExtendedDataContract(Name = "tv_officials")]
    public class WelvitorOfficialsDto
    {
        [ExtendedDataMember(Name = "official_long_tv_name")]
        public string LongTvName { get; set; }

        [ExtendedDataMember(Name = "official_position")]
        public string Position { get; set; }

        [ExtendedDataMember(Name = "official_short_tv_name")]
        public string ShortTvName { get; set; }
    }

    /// <summary>
    /// This is the only data set the hub computes at competition level rather than per segment,
    /// once per initial write.
    /// </summary>
    [ExtendedDataContract(Name = "tv_participants")]
    public class WelvitorParticipantsDto
    {
        /// <summary>
        /// Athlete columns here are unnumbered (athlete_id, long_tv_name, short_tv_name), unlike
        /// the numbered slots in competitors and teams; family_name appears in this contract only.
        /// </summary>
        [ExtendedDataMember(Name = "athlete_id")]
        public string AthletId { get; set; }

        [ExtendedDataMember(Name = "family_name")]
        public string FamilyName { get; set; }

        /// <summary>
        /// long_tv_name is the only member in this file given an explicit Order; every other member
        /// declares just a Name.
        /// </summary>
        [ExtendedDataMember(Name = "long_tv_name", Order = 1)]
        public string LongTvName { get; set; }

        [ExtendedDataMember(Name = "noc_code")]
        public string NocCode { get; set; }

        [ExtendedDataMember(Name = "short_tv_name")]
        public string ShortTvName { get; set; }
    }

    /// <summary>
    /// Each of these four columns is also declared with the same name in the event info contract.
    /// </summary>
    [ExtendedDataContract(Name = "tv_schedule")]
    public class WelvitorScheduleDto
    {
        [ExtendedDataMember(Name = "competition_phase")]
        public string CompetitionPhase { get; set; }

        [ExtendedDataMember(Name = "event_code")]
        public string EventCode { get; set; }

        [ExtendedDataMember(Name = "event_unit")]
        public string EventUnit { get; set; }

        [ExtendedDataMember(Name = "gender")]
        public string Gender { get; set; }
    }

    /// <summary>
    /// Plain two-string object with no ExtendedDataContract or ExtendedDataMember attributes, so it
    /// declares no data set name or column names.
    /// </summary>
    public class WelvitorSessionDto
    {
        public string FolderName { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// Columns for tv_teams, which the hub requests only when the event is a team competition, and
    /// always without the cache. Athlete slots run from 1_ to 6_, each with athlete_id,
    /// long_tv_name and short_tv_name, giving eighteen athlete columns.
    /// </summary>
    [ExtendedDataContract(Name = "tv_teams")]
    public class WelvitorTeamsDto
    {
        [ExtendedDataMember(Name = "1_athlete_id")]
        public string AthletId1 { get; set; }

        [ExtendedDataMember(Name = "2_athlete_id")]
        public string AthletId2 { get; set; }

        [ExtendedDataMember(Name = "3_athlete_id")]
        public string AthletId3 { get; set; }

        [ExtendedDataMember(Name = "4_athlete_id")]
        public string AthletId4 { get; set; }

        [ExtendedDataMember(Name = "5_athlete_id")]
        public string AthletId5 { get; set; }

        [ExtendedDataMember(Name = "6_athlete_id")]
        public string AthletId6 { get; set; }

        /// <summary>
        /// current_ declares displaypos, rank, score and team_points; previous_team_ declares
        /// displaypos, points and rank; total_ declares displaypos, points and rank.
        /// </summary>
        [ExtendedDataMember(Name = "current_displaypos")]
        public string CurrentDisplayPos { get; set; }

        [ExtendedDataMember(Name = "current_rank")]
        public string CurrentRank { get; set; }

        [ExtendedDataMember(Name = "current_score")]
        public string CurrentScore { get; set; }

        [ExtendedDataMember(Name = "current_team_points")]
        public string CurrentTeamPoints { get; set; }

        /// <summary>
        /// Point columns come in qualif/final pairs for four prefixes, icedance, ladies, men and
        /// pairs, making eight columns in all.
        /// </summary>
        [ExtendedDataMember(Name = "icedance_final_points")]
        public string IceDanceFinalPoints { get; set; }

        [ExtendedDataMember(Name = "icedance_qualif_points")]
        public string IceDanceQualificationPoints { get; set; }

        /// <summary>
        /// irm, medal, noc_code and qualification_mark are declared with the same names as in the
        /// competitors contract, so both data sets share those column names.
        /// </summary>
        [ExtendedDataMember(Name = "irm")]
        public string Irm { get; set; }

        [ExtendedDataMember(Name = "ladies_final_points")]
        public string LadiesFinalPoints { get; set; }

        [ExtendedDataMember(Name = "ladies_qualif_points")]
        public string LadiesQualificationPoints { get; set; }

        [ExtendedDataMember(Name = "1_long_tv_name")]
        public string LongTvName1 { get; set; }

        [ExtendedDataMember(Name = "2_long_tv_name")]
        public string LongTvName2 { get; set; }

        [ExtendedDataMember(Name = "3_long_tv_name")]
        public string LongTvName3 { get; set; }

        [ExtendedDataMember(Name = "4_long_tv_name")]
        public string LongTvName4 { get; set; }

        [ExtendedDataMember(Name = "5_long_tv_name")]
        public string LongTvName5 { get; set; }

        [ExtendedDataMember(Name = "6_long_tv_name")]
        public string LongTvName6 { get; set; }

        [ExtendedDataMember(Name = "medal")]
        public string Medal { get; set; }

        [ExtendedDataMember(Name = "men_final_points")]
        public string MenFinalPoints { get; set; }

        [ExtendedDataMember(Name = "men_qualif_points")]
        public string MenQualificationPoints { get; set; }

        [ExtendedDataMember(Name = "noc_code")]
        public string NocCode { get; set; }

        [ExtendedDataMember(Name = "pairs_final_points")]
        public string PairsFinalPoints { get; set; }

        [ExtendedDataMember(Name = "pairs_qualif_points")]
        public string PairsQualificationPoints { get; set; }

        [ExtendedDataMember(Name = "previous_team_displaypos")]
        public string PreviousTeamDisplayPos { get; set; }

        [ExtendedDataMember(Name = "previous_team_points")]
        public string PreviousTeamPoints { get; set; }

        [ExtendedDataMember(Name = "previous_team_rank")]
        public string PreviousTeamRank { get; set; }

        [ExtendedDataMember(Name = "qualification_mark")]
        public string QualificationMark { get; set; }

        [ExtendedDataMember(Name = "1_short_tv_name")]
        public string ShortTvName1 { get; set; }

        [ExtendedDataMember(Name = "2_short_tv_name")]
        public string ShortTvName2 { get; set; }

        [ExtendedDataMember(Name = "3_short_tv_name")]
        public string ShortTvName3 { get; set; }

        [ExtendedDataMember(Name = "4_short_tv_name")]
        public string ShortTvName4 { get; set; }

        [ExtendedDataMember(Name = "5_short_tv_name")]
        public string ShortTvName5 { get; set; }

        [ExtendedDataMember(Name = "6_short_tv_name")]
        public string ShortTvName6 { get; set; }

        [ExtendedDataMember(Name = "total_displaypos")]
        public string TotalDisplayPos { get; set; }

        [ExtendedDataMember(Name = "total_points")]
        public string TotalPoints { get; set; }

        [ExtendedDataMember(Name = "total_rank")]
        public string TotalRank { get; set; }
    }
}
