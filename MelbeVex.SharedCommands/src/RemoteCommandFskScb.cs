/*
 * Carries one remote command that names which scoreboard graphic screen to show, with an optional
 * Id and RscCode, as an IPayload. Each constructor sets only the values it is given, and the rest
 * stay null.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace MelbeVex.SharedCommands;

public class RemoteCommandFskScb : IPayload
{
    public string Id { get; set; }
    public string RscCode { get; set; }
    public ScbGraphicScreen ScbGraphicScreen { get; set; }
    public RemoteCommandFskScb() { }
    
    /// <summary>
    /// Id is set to null explicitly and RscCode is never assigned, so the command names only the
    /// screen.
    /// </summary>
    public RemoteCommandFskScb(ScbGraphicScreen screen)
    {
        ScbGraphicScreen = screen;
        Id = null;
    }
    
    public RemoteCommandFskScb(ScbGraphicScreen screen, string id)
    {
        ScbGraphicScreen = screen;
        Id = id;
    }
    
    public RemoteCommandFskScb(ScbGraphicScreen screen, string rscCode, string id)
    {
        ScbGraphicScreen = screen;
        Id = id;
        RscCode = rscCode;
    }
}

/// <summary>
/// Members have no explicit values, so each takes its position from zero (Scores is 0, Clock is 18,
/// None is 19), and inserting a member shifts every later number.
/// </summary>
public enum ScbGraphicScreen
{
    Scores,
    WarmupGroup,
    CompetitionTitle,
    SegmentResult,
    IntermediateResults,
    Top5,
    VictoryCeremony,
    AthletePresentation,
    StartList,
    JudgesList,
    Official,
    Clear,
    SegmentChanged,
    Podium,
    Gold,
    Silver,
    Bronze,
    AthleteInfo,
    Clock,
    // Screens the timing and scoring feed hub sends; the names below the new ones are its
    // names for screens listed above.
    None,
    StartingOrderAutomatic,
    Leaderboard,
    LeaderboardAutomatic,
    JudgesAutomatic,
    PodiumSpeedSkating,
    PopupIntroductions,
    OverlayCeremonyGold,
    OverlayCeremonySilver,
    OverlayCeremonyBronze,
    SpeedSkating,
    CompetitorStatic,
    StarterResult,
    SkaterInfoAutomatic,
}
