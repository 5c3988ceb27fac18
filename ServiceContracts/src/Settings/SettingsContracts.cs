/*
 * Declares the settings contracts: element, nation, draw, test-mode, UI and import operations on
 * ISettings, a Task-based ISettingsClient that receives test-mode status, club management, a
 * parameterless legacy-mode query, and enums that classify elements and modules. Several read and
 * write operations share one request and response type, so the method called decides whether data
 * is loaded or stored.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using ServiceContracts.Athletes;

namespace ServiceContracts.Settings
{
    /// <summary>
    /// GetDrawSettings/SaveDrawSettings, GetTestMode/SetTestMode and GetUiSettings/SaveUiSettings
    /// each use one request and response type for both reading and writing. ImportFromMasterData
    /// and ImportScaleOfValuesFromXml both take ImportFromXmlRequest but return different response
    /// types.
    /// </summary>
    public interface ISettings
    {
        Response DeleteElement(DeleteElementRequest request);
        Response DeleteNation(DeleteNationRequest request);
        DrawSettingsResponse GetDrawSettings(DrawSettingsRequest request);
        GetElementChecksumResponse GetElementChecksum(GetElementChecksumRequest request);
        GetElementsResponse GetElements(GetElementsRequest request);
        ElementScaleOfValueResponse GetElementScaleOfValue(ElementScaleOfValueRequest request);
        LegacyModeResponse GetLegacyMode(LegacyModeRequest request);
        GetNationsResponse GetNations(GetNationsRequest request);
        GetSkatingElementTypesResponse GetSkatingElementTypes(GetSkatingElementTypesRequest request);
        TestModeResponse GetTestMode(TestModeRequest request);
        UiSettingsResponse GetUiSettings(UiSettingsRequest request);
        UserModeResponse GetUserPermissions(UserModeRequest request);
        Response ImportFromMasterData(ImportFromXmlRequest request);
        ImportScaleOfValuesResponse ImportScaleOfValuesFromPdf(ImportFromPdfRequest request);
        ImportScaleOfValuesResponse ImportScaleOfValuesFromXml(ImportFromXmlRequest request);
        DrawSettingsResponse SaveDrawSettings(DrawSettingsRequest request);
        SaveElementResponse SaveElement(SaveElementRequest request);
        SaveNationResponse SaveNation(SaveNationRequest request);
        UiSettingsResponse SaveUiSettings(UiSettingsRequest request);
        TestModeResponse SetTestMode(TestModeRequest request);
        Response UpdateAllConnectionStatus(Request request);
    }

    /// <summary>
    /// Its only member returns a Task and takes a TestModeStatus rather than the TestModeRequest
    /// used by ISettings.SetTestMode.
    /// </summary>
    public interface ISettingsClient
    {
        Task SetTestMode(TestModeStatus status);
    }

    /// <summary>
    /// GetClubSettings and SaveClubSettings take different request types but both return
    /// ClubSettingsResponse.
    /// </summary>
    public interface IClubManagement
    {
        DeleteClubResponse DeleteClub(DeleteClubRequest request);
        ExportClubsResponse ExportClubs(ExportClubsRequest request);
        GetClubsResponse GetClubs(GetClubsRequest request);
        ClubSettingsResponse GetClubSettings(GetClubSettingsRequest request);
        ImportClubsResponse ImportClubs(ImportClubsRequest request);
        SaveClubResponse SaveClub(SaveClubRequest request);
        ClubSettingsResponse SaveClubSettings(SetClubSettingsRequest request);
    }
    
    /// <summary>
    /// Unlike ISettings.GetLegacyMode, this takes no request and returns a bare Boolean.
    /// </summary>
    public interface ILegacySetting
    {
        Boolean UseLegacyMode();
    }

    /// <summary>
    /// Values 0 to 3 in declaration order; Description supplies the display text, so SinglesPairs
    /// shows as "Singles &amp; Pairs".
    /// </summary>
    public enum ElementTypeDto
    {
        [Description("Singles & Pairs")]SinglesPairs, 
        [Description("Ice Dance")]IceDance,
        [Description("Synchronized Skating")]SynchronizedSkating, 
        [Description("Solo Ice Dance")]SoloIceDance
    }

    /// <summary>
    /// Implicitly numbered from None = 0 to AllSynchronizedSkating = 16. Free = 17 and SyncKick =
    /// 18 are the only members with no Description attribute.
    /// </summary>
    public enum ElementGroupDto
    {
        [Description("Not assigned")]None, 
        [Description("Single Skating")]Singles, 
        [Description("Pairs Skating")]Pairs, 
        [Description("Pattern Dance With Keypoint")]PatternDanceWithKeyPoint, 
        [Description("Pattern Dance Without Keypoint")]PatternDanceWithoutKeyPoint, 
        [Description("Rhythm Dance")]RhythmDance, 
        [Description("Free Dance")]FreeDance, 
        [Description("Synchronized Short Program")]SynchronizedSkatingShortProgram, 
        [Description("Synchronized Free Skating")]SynchronizedSkatingFreeSkating, 
        [Description("Solo Pattern Dance With Keypoint")]SoloPatternDanceWithKeyPoint, 
        [Description("Solo Pattern Dance Without Keypoint")]SoloPatternDanceWithoutKeyPoint, 
        [Description("Solo Rhythm Dance")]SoloRhythmDance, 
        [Description("Solo Free Dance")]SoloFreeDance, 
        [Description("For Singles and Pairs overall")]AllSinglesPairs, 
        [Description("For Ice Dance overall")]AllIceDance, 
        [Description("For Solo Ice Dance overall")]AllSoloIceDance, 
        [Description("For Synchronized Skating overall")]AllSynchronizedSkating,
        Free,
        SyncKick
    }
    /// <summary>
    /// Numbered 0 to 3 in declaration order, so People is the default value.
    /// </summary>
    public enum ModuleNames
    {
        People, 
        Couples,
        Teams,
        SynchronizedTeams
    }
}
