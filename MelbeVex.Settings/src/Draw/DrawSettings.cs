/*
 * Reads and writes a fixed group of draw display settings through ConfigurationHelper, one key per
 * private constant below. GetDrawSettings reads four keys as bool and the rest as strings into a
 * DrawSettingsResponse. SaveDrawSettings echoes the request into a response, then writes all
 * thirteen keys and calls Save once. ConfigurationHelper is a settable property, so it must be
 * assigned before either public method runs.
 */
using MelbeVex.Infrastructure.Common;
using ServiceContracts.Settings;

namespace MelbeVex.Settings.Draw;

public class DrawSettings : IDrawSettings
{
    /// <summary>
    /// These are key names in the settings store. Each constant is used by both the read path and
    /// the write path, so changing one renames the stored key for both.
    /// </summary>
    private const string CUSTOM_OFFICIAL1 = "CustomOfficial1";
    private const string CUSTOM_OFFICIAL2 = "CustomOfficial2";
    private const string CUSTOM_OFFICIAL3 = "CustomOfficial3";
    private const string DISPLAYED_OFFICIAL_FUNCTIONS = "DisplayedOfficialFunctions";
    private const string DRAW_BACKGROUND_PATH = "DrawBackgroundPath";
    private const string DRAW_CUSTOM_IMAGE_PATH = "DrawCustomImagePath";
    private const string DRAW_FREE_TEXT = "DrawFreeText";
    private const string DRAW_LOGO_ONE_PATH = "DrawLogoOnePath";
    private const string DRAW_LOGO_TWO_PATH = "DrawLogoTwoPath";
    private const string SHOW_CUSTOM_OFFICIALS_FIRST = "ShowCustomOfficialsFirst";
    private const string SHOW_ISU_FLAGS = "ShowIsuFlags";
    private const string SHOW_LOGO_ONE = "ShowLogoOne";
    private const string SHOW_LOGO_TWO = "ShowLogoTwo";

    /// <summary>
    /// Assigned from outside rather than through a constructor; if left null, any call that reaches
    /// it throws NullReferenceException.
    /// </summary>
    public IConfigurationHelper ConfigurationHelper { get; set; }

    public DrawSettingsResponse GetDrawSettings()
    {
        // The four show flags are read through the generic overload as bool, while the paths, free
        // text, official functions and custom officials stay strings.
        var showIsuFlags = ConfigurationHelper.GetAppSettings<bool>(SHOW_ISU_FLAGS);
        var showLogoOne = ConfigurationHelper.GetAppSettings<bool>(SHOW_LOGO_ONE);
        var showLogoTwo = ConfigurationHelper.GetAppSettings<bool>(SHOW_LOGO_TWO);
        var showCustomOfficialsFirst = ConfigurationHelper.GetAppSettings<bool>(SHOW_CUSTOM_OFFICIALS_FIRST);

        var response = new DrawSettingsResponse
        {
            DrawLogoOnePath = ConfigurationHelper.GetAppSettings(DRAW_LOGO_ONE_PATH),
            DrawLogoTwoPath = ConfigurationHelper.GetAppSettings(DRAW_LOGO_TWO_PATH),
            DrawBackgroundPath = ConfigurationHelper.GetAppSettings(DRAW_BACKGROUND_PATH),
            DrawCustomImagePath = ConfigurationHelper.GetAppSettings(DRAW_CUSTOM_IMAGE_PATH),
            DrawFreeText = ConfigurationHelper.GetAppSettings(DRAW_FREE_TEXT),
            // ReSharper disable once StringLiteralTypo
            DisplayedOfficialFunctions = ConfigurationHelper.GetAppSettings(DISPLAYED_OFFICIAL_FUNCTIONS),
            ShowIsuFlags = showIsuFlags,
            ShowLogoOne = showLogoOne,
            ShowLogoTwo = showLogoTwo,
            CustomOfficialData1 = ConfigurationHelper.GetAppSettings(CUSTOM_OFFICIAL1),
            CustomOfficialData2 = ConfigurationHelper.GetAppSettings(CUSTOM_OFFICIAL2),
            CustomOfficialData3 = ConfigurationHelper.GetAppSettings(CUSTOM_OFFICIAL3),
            ShowCustomOfficialsFirst = showCustomOfficialsFirst,
        };

        return response;
    }

    public DrawSettingsResponse SaveDrawSettings(DrawSettingsRequest request)
    {
        // The returned response copies the request field by field and is built before persisting,
        // so it reports what was sent, not what a later read would return; if persisting throws,
        // the caller gets the exception instead.
        var result = new DrawSettingsResponse
        {
            DrawLogoOnePath = request.DrawLogoOnePath,
            DrawLogoTwoPath = request.DrawLogoTwoPath,
            DrawBackgroundPath = request.DrawBackgroundPath,
            DrawCustomImagePath = request.DrawCustomImagePath,
            DrawFreeText = request.DrawFreeText,
            DisplayedOfficialFunctions = request.DisplayedOfficialFunctions,
            ShowIsuFlags = request.ShowIsuFlags,
            ShowLogoOne = request.ShowLogoOne,
            ShowLogoTwo = request.ShowLogoTwo,
            CustomOfficialData1 = request.CustomOfficialData1,
            CustomOfficialData2 = request.CustomOfficialData2,
            CustomOfficialData3 = request.CustomOfficialData3,
            ShowCustomOfficialsFirst = request.ShowCustomOfficialsFirst
        };

        PersistSettingsInDatabase(request);

        return result;
    }

    /// <summary>
    /// Writes every one of the thirteen keys, including ones whose request value is unchanged, and
    /// then calls Save a single time at the end.
    /// </summary>
    private void PersistSettingsInDatabase(DrawSettingsRequest request)
    {
        ConfigurationHelper.ChangeAppSettings(DRAW_LOGO_ONE_PATH, request.DrawLogoOnePath);
        ConfigurationHelper.ChangeAppSettings(DRAW_LOGO_TWO_PATH, request.DrawLogoTwoPath);
        ConfigurationHelper.ChangeAppSettings(DRAW_BACKGROUND_PATH, request.DrawBackgroundPath);
        ConfigurationHelper.ChangeAppSettings(DRAW_CUSTOM_IMAGE_PATH, request.DrawCustomImagePath);
        ConfigurationHelper.ChangeAppSettings(DRAW_FREE_TEXT, request.DrawFreeText);
        ConfigurationHelper.ChangeAppSettings(DISPLAYED_OFFICIAL_FUNCTIONS, request.DisplayedOfficialFunctions);
        // Booleans are stored in their ToString form, "True" or "False", and GetDrawSettings reads
        // them back through GetAppSettings<bool>.
        ConfigurationHelper.ChangeAppSettings(SHOW_ISU_FLAGS, request.ShowIsuFlags.ToString());
        ConfigurationHelper.ChangeAppSettings(SHOW_LOGO_ONE, request.ShowLogoOne.ToString());
        ConfigurationHelper.ChangeAppSettings(SHOW_LOGO_TWO, request.ShowLogoTwo.ToString());
        ConfigurationHelper.ChangeAppSettings(CUSTOM_OFFICIAL1, request.CustomOfficialData1);
        ConfigurationHelper.ChangeAppSettings(CUSTOM_OFFICIAL2, request.CustomOfficialData2);
        ConfigurationHelper.ChangeAppSettings(CUSTOM_OFFICIAL3, request.CustomOfficialData3);
        ConfigurationHelper.ChangeAppSettings(SHOW_CUSTOM_OFFICIALS_FIRST, request.ShowCustomOfficialsFirst.ToString());

        // Save runs after all thirteen changes are applied, so they go through one Save call
        // rather than one per key.
        ConfigurationHelper.Save();
    }
}
