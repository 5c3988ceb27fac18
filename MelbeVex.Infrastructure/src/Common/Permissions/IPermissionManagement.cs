/*
 * Contract reporting the current user's mode, a map from each feature to whether it is permitted,
 * whether a single feature is purchased, and an optional expiration date; the two enums below name
 * the features and the modes.
 */
namespace MelbeVex.Infrastructure.Common.Permissions;

public interface IPermissionManagement
{
    UserMode GetUserMode();

    IDictionary<PermissionForFeature, bool> GetUserPermissions();

    bool IsFeaturePurchased(PermissionForFeature permissionForFeature);

    DateTime? GetExpirationDate();
}

public enum PermissionForFeature
{
    ImportFromIsuCalc,
    PdfOutput,
    TextOutput,
    Television,
    Scoreboard,
    Draw,
    Osis,
    OutputGroups,
    Oac,
    Announcer,
    TimingScoringFeed,
    UsFederation,
    HotBackup,
    Welvitor,
    ExpertBackup,
    ScoringBackup,
    ScoringAutoTag,
    ScoringExternalServices,
    ScoringComponentMarkPrompts,
    ScoringTechnicalCues,
    GreenroomSocialXData,
    PrintingScoreJudgesProtocolMultiple,
    MultipleAthletesPerJudgesPage,
    FeatureD,
    LanrotroFeatures,
    ExtendedCustomTemplates,
    AnnouncerScreen,
    TelevisionScreen,
    Hovtp,
    ManageBroadcasting,
    ViewHideSetting,
    /// <summary>
    /// The explicit 31 equals the implicit number, since the members above run from 0 to 30 in
    /// declaration order; inserting a member above shifts their values but not this one.
    /// </summary>
    ArbiterDeviation = 31,
}

/// <summary>
/// The values are implicit, NotAllowed 0 through TwoServers 9, so reordering the members changes
/// their numbers.
/// </summary>
public enum UserMode
{
    NotAllowed,
    Federation,
    Olympic,
    Basic,
    Free,
    Doc,
    Performance,
    Maintenance,
    Scb,
    TwoServers
}
