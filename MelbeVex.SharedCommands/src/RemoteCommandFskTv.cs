/*
 * Carries one remote command that names a TvGraphicSceen screen, with an optional Id and RscCode,
 * as an IPayload. Each constructor sets only what it is given and leaves the rest null.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace MelbeVex.SharedCommands;

public class RemoteCommandFskTv : IPayload
{
    public string Id { get; set; }
    public string RscCode { get; set; }
    public TvGraphicSceen TvGraphicSceen { get; set; }
    public RemoteCommandFskTv() { }
    
    /// <summary>
    /// Both Id and RscCode stay null here.
    /// </summary>
    public RemoteCommandFskTv(TvGraphicSceen screen)
    {
        TvGraphicSceen = screen;
        Id = null;
    }
    
    public RemoteCommandFskTv(TvGraphicSceen screen, string id)
    {
        TvGraphicSceen = screen;
        Id = id;
    }
    
    public RemoteCommandFskTv(TvGraphicSceen screen, string rscCode, string id)
    {
        TvGraphicSceen = screen;
        Id = id;
        RscCode = rscCode;
    }
}

/// <summary>
/// Members are numbered by position from zero, as in ScbGraphicScreen, but Livescore takes 19, so
/// None is 20 and every later shared name sits one higher than in that enum. Converting between the
/// two by number rather than by name would pick the wrong screen.
/// </summary>
public enum TvGraphicSceen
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
    Livescore,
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
    IntroSkaterInfo,
    IntroSkaterInfoAutomatic,
}
