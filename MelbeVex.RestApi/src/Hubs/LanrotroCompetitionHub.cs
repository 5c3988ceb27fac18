/*
 * Fetches the current competition from a remote REST endpoint, stores it locally through
 * NHibernate, and returns it in a GetCompetitionResponse. GetCompetition first copies this hub's
 * properties onto an inner LanrotroCategoryHub, then sends an authenticated GET, deserializes the
 * body into a LanrotroCompetitionDto and passes it to SaveCompetition. SaveCompetition clears
 * IsCurrent on all loaded competition settings, then either updates the setting linked to an event
 * with the same external id or creates a new one, each with its OdfCompetition. The setting and
 * the event are written in separate transactions. Categories are then handed to the inner category
 * hub, and every error is collected into a LanrotroResponseSaveResult.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.RestApi.Helpers;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using NHibernate.Linq;
using Newtonsoft.Json;
using ServiceContracts.Lanrotro;
using ServiceContracts.Lanrotro.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelbeVex.RestApi.Hubs
{
    /// <summary>
    /// SignalR Hub for receiving LANROTRO competition data from MelbeVex Core
    /// </summary>
    public class LanrotroCompetitionHub : LanrotroBaseHub
    {
        /// <summary>
        /// Built here with new rather than supplied from outside, so its Mapper, SessionManager and
        /// other properties stay unset until InitializeHelperHubs copies them over.
        /// </summary>
        private readonly LanrotroCategoryHub _categoryHub;

        public LanrotroCompetitionHub(IConfigurationHelper configurationHelper)
            : base(configurationHelper)
        {
            _categoryHub = new LanrotroCategoryHub(configurationHelper);
        }

        /// <summary>
        /// Get the current competition
        /// </summary>
        /// <returns>Competition response with latest competition data</returns>
        public async Task<GetCompetitionResponse> GetCompetition()
        {
            // Sync injected properties to the inner _categoryHub before it's used
            InitializeHelperHubs();

            var response = new GetCompetitionResponse();

            try
            {
                // The request is built by the base hub from a relative path, so the host and the
                // credentials come from there.
                var request = await CreateAuthenticatedRequestAsync(HttpMethod.Get, "/api/competition");
                var httpResponse = await HttpClient.SendAsync(request);

                // Whatever this sets on the response is kept on the 404 path and on the error
                // path, because the same response object is returned in every case.
                ApplyApiCompatibilityWarning(response, httpResponse);

                if (httpResponse.StatusCode == HttpStatusCode.NotFound)
                {
                    response.Success = false;
                    response.ErrorMessage = "Competition not found";
                    return response;
                }

                // Any other non-success status throws HttpRequestException here, and the catch
                // below turns it into ErrorMessage.
                httpResponse.EnsureSuccessStatusCode();

                var content = await httpResponse.Content.ReadAsStringAsync();
                var competition = JsonConvert.DeserializeObject<LanrotroCompetitionDto>(content);

                // A body that deserializes to null skips saving completely, so none of the
                // save-related fields are filled in.
                if (competition != null)
                {
                    // Save the competition data to database
                    var saveResult = await SaveCompetition(competition);
                    ApplySaveResult(response, saveResult);

                    // If both saves succeeded but no count was set (shouldn't happen), set to at least 1
                    if (saveResult.CompetitionEventSaved && saveResult.CompetitionSettingSaved &&
                        string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        response.SavedCount = Math.Max(response.SavedCount, 1);
                    }
                }

                // Always set competition on response so it's not null
                response.Competition = competition;
                return response;
            }
            catch (Exception ex)
            {
                // This catch handles transport failures, status failures and JSON errors.
                // SaveCompetition reports its own failures through its result instead of throwing.
                response.Success = false;
                response.ErrorMessage = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// The values are copied on every call rather than once in the constructor, so values
        /// assigned to this hub after it was built still reach the inner hub. This has to run
        /// before SaveCompetition calls the category hub.
        /// </summary>
        private void InitializeHelperHubs()
        {
            _categoryHub.Mapper = Mapper;
            _categoryHub.SessionManager = SessionManager;
            _categoryHub.LoggingWrapper = LoggingWrapper;
            _categoryHub.SetupManager = SetupManager;
            _categoryHub.ResultSystemCode = ResultSystemCode;
            _categoryHub.SegmentRuleFactory = SegmentRuleFactory;
        }

        /// <summary>
        /// Maps a country code to a Nation on the CompetitionSetting, creating the nation if it does not exist
        /// </summary>
        private async Task MapCountryCode(CompetitionSetting competitionSetting, string countryCode, NHibernate.ISession session)
        {
            // A null or empty code leaves the setting's existing Nation unchanged.
            if (string.IsNullOrEmpty(countryCode)) return;

            // Get loads by identifier, so the country code is used as the Nation's key and also
            // becomes its NocCode and SortCode when a new nation is created.
            var nation = session.Get<Nation>(countryCode);
            if (nation == null)
            {
                nation = new Nation
                {
                    NocCode = countryCode,
                    SortCode = countryCode,
                };
                try
                {
                    await session.SaveAsync(nation);
                }
                catch (Exception ex)
                {
                    // If the insert fails, the error is only logged, and only when a logger is
                    // set. Nation is not assigned, so the setting keeps whatever nation it had
                    // before.
                    LoggingWrapper?.Error(ex, $"Failed to create nation with code '{countryCode}'");
                    return;
                }
            }
            competitionSetting.Nation = nation;
        }

        /// <summary>
        /// Only the first three rinks are used, one for each set of rink fields, and any others are
        /// ignored. For example, with one rink on an update, slot 1 is overwritten and slots 2 and
        /// 3 keep their earlier values.
        /// </summary>
        private static void MapIceRinks(CompetitionSetting competitionSetting, List<LanrotroIceRinkDto> iceRinks)
        {
            if (iceRinks == null || !iceRinks.Any()) return;

            // ElementAtOrDefault returns null past the end of the list, so a short list or a null
            // entry simply skips that slot.
            var rink1 = iceRinks.ElementAtOrDefault(0);
            if (rink1 != null)
            {
                competitionSetting.RinkName = rink1.Name;
                competitionSetting.RinkSize = rink1.Size;
                competitionSetting.RinkId = rink1.IceRinkId;
            }

            var rink2 = iceRinks.ElementAtOrDefault(1);
            if (rink2 != null)
            {
                competitionSetting.RinkName2 = rink2.Name;
                competitionSetting.RinkSize2 = rink2.Size;
                competitionSetting.RinkId2 = rink2.IceRinkId;
            }

            var rink3 = iceRinks.ElementAtOrDefault(2);
            if (rink3 != null)
            {
                competitionSetting.RinkName3 = rink3.Name;
                competitionSetting.RinkSize3 = rink3.Size;
                competitionSetting.RinkId3 = rink3.IceRinkId;
            }
        }

        private static Season MapSeason(string season)
        {
            // A season string with no matching "Season" + value member, or a null string, falls
            // back to the newest Season value rather than failing. For example, "2024" is
            // tried as "Season2024".
            if (!Enum.TryParse<Season>("Season" + season, out var parsed)) return Enum.GetValues(typeof(Season)).Cast<Season>().Max();

            return parsed;
        }

        /// <summary>
        /// These are entities loaded into the session, so the cleared flags are written when the
        /// setting transaction commits, in the same flush that sets IsCurrent on the saved setting.
        /// </summary>
        private static void ResetCurrentOfAllCompetitions(IEnumerable<CompetitionSetting> competitionList)
        {
            foreach (var competitionSetting in competitionList)
            {
                competitionSetting.IsCurrent = false;
            }
        }

        private async Task<LanrotroResponseSaveResult> SaveCompetition(LanrotroCompetitionDto competitionDto)
        {
            var lanrotroResponseSaveResult = new LanrotroResponseSaveResult();

            try
            {
                using (var session = SessionManager.GetSession())
                {
                    // Loads every CompetitionSetting so that, after a successful save, the one
                    // just saved is the only loaded setting still marked current.
                    ResetCurrentOfAllCompetitions(session.QueryOver<CompetitionSetting>().List());

                    // Find existing CompetitionEvent with the same ExternalCompetitionId
                    var existingEvent = session.Query<CompetitionEvent>()
                        .FirstOrDefault(c => c.ExternalCompetitionId == competitionDto.CompetitionId);
                    // The update or insert decision depends only on an event with a matching
                    // ExternalCompetitionId. If several match, FirstOrDefault takes the first.
                    var isUpdate = existingEvent != null;
                    CompetitionEvent competitionEvent;

                    // Save CompetitionSetting in its own transaction
                    using (var txSetting = session.BeginTransaction())
                    {
                        try
                        {
                            CompetitionSetting competitionSetting;

                            if (isUpdate)
                            {
                                competitionSetting = existingEvent.CompetitionSetting;
                                // Maps the DTO onto the existing tracked entity instead of
                                // replacing it, which keeps its identity and its related objects.
                                // The fixed values set next override anything the mapping
                                // produced.
                                Mapper.Map(competitionDto, competitionSetting);
                                competitionSetting.Season = MapSeason(competitionDto.Season);
                                competitionSetting.CompetitionType = CompetitionType.Competition;
                                competitionSetting.PdfShowNation = false;
                                competitionSetting.PdfShowClub = true;
                                competitionSetting.IsCurrent = true;
                                // An absent EventStatus defaults to EventAnnounced. This default
                                // is applied only on the update path, while the insert path relies
                                // on the mapping alone.
                                competitionSetting.EventStatus = competitionDto.EventStatus != null ? Mapper.Map<CompetitionEventStatus>(competitionDto.EventStatus.Value) : CompetitionEventStatus.EventAnnounced;
                                MapIceRinks(competitionSetting, competitionDto.IceRinks);
                                await MapCountryCode(competitionSetting, competitionDto.CountryCode, session);
                                // Propagate venue/competition codes to the linked OdfCompetition if one exists
                                if (competitionSetting.Odf != null)
                                {
                                    competitionSetting.Odf.VenueCode = competitionDto.VenueCode;
                                    competitionSetting.Odf.CompetitionCode = competitionDto.CompetitionCode;
                                    // An existing OdfCompetition gets the new venue and
                                    // competition codes. Otherwise one is built from the setting
                                    // and saved, so an updated setting always ends up with an Odf.
                                    await session.UpdateAsync(competitionSetting.Odf);
                                }
                                else
                                {
                                    competitionSetting.Odf = new OdfCompetition(competitionSetting)
                                    {
                                        VenueCode = competitionDto.VenueCode,
                                        CompetitionCode = competitionDto.CompetitionCode,
                                    };
                                    await session.SaveAsync(competitionSetting.Odf);
                                }
                                await session.UpdateAsync(competitionSetting);
                            }
                            else
                            {
                                competitionSetting = Mapper.Map<CompetitionSetting>(competitionDto);
                                competitionSetting.Season = MapSeason(competitionDto.Season);
                                competitionSetting.CompetitionType = CompetitionType.Competition;
                                competitionSetting.PdfShowNation = false;
                                competitionSetting.PdfShowClub = true;
                                competitionSetting.IsCurrent = true;
                                MapIceRinks(competitionSetting, competitionDto.IceRinks);
                                await MapCountryCode(competitionSetting, competitionDto.CountryCode, session);
                                // The setting is saved before the OdfCompetition is created, so
                                // the new Odf points to a setting that is already attached to the
                                // session.
                                await session.SaveOrUpdateAsync(competitionSetting);
                                competitionSetting.Odf = new OdfCompetition()
                                {
                                    CompetitionSetting = competitionSetting,
                                    VenueCode = competitionDto.VenueCode,
                                    CompetitionCode = competitionDto.CompetitionCode,
                                };
                                await session.SaveOrUpdateAsync(competitionSetting.Odf);
                            }

                            // Committing here keeps the setting, its Odf and the cleared IsCurrent
                            // flags even if the later event or category steps fail.
                            await txSetting.CommitAsync();

                            if (isUpdate)
                            {
                                // On update, the same event found earlier is reused and the DTO is
                                // mapped onto it. Either way it is linked to the setting that was
                                // just committed.
                                competitionEvent = existingEvent;
                                Mapper.Map(competitionDto, competitionEvent);
                            }
                            else
                            {
                                competitionEvent = Mapper.Map<CompetitionEvent>(competitionDto);
                            }
                            competitionEvent.CompetitionSetting = competitionSetting;
                        }
                        catch (Exception ex)
                        {
                            await txSetting.RollbackAsync();
                            lanrotroResponseSaveResult.CompetitionSettingSaved = false;
                            lanrotroResponseSaveResult.CompetitionSettingError = $"CompetitionSetting save failed: {ex.Message}";
                            // Returning here means neither the event nor any category is written
                            // when the setting fails.
                            return lanrotroResponseSaveResult;
                        }
                    }

                    // Save CompetitionEvent in its own transaction
                    // Detach categories/ceremonies — these are stored by categoryHub directly,
                    // so mapping them here would corrupt existing ceremony-category relationships.
                    using (var txEvent = session.BeginTransaction())
                    {
                        try
                        {
                            competitionEvent.Categories = null;
                            competitionEvent.Ceremonies = null;
                            // SaveOrUpdate inserts the new event or updates the existing one, and
                            // it does so without the category and ceremony collections.
                            await session.SaveOrUpdateAsync(competitionEvent);
                            await txEvent.CommitAsync();
                        }
                        catch (Exception ex)
                        {
                            await txEvent.RollbackAsync();
                            lanrotroResponseSaveResult.CompetitionEventSaved = false;
                            lanrotroResponseSaveResult.CompetitionEventError = $"CompetitionEvent save failed: {ex.Message}";
                            // An event failure stops before categories, because the category hub
                            // needs a persisted event to attach them to.
                            return lanrotroResponseSaveResult;
                        }
                    }

                    // Save categories and segments via LanrotroCategoryHub
                    if (competitionDto.Categories != null && competitionDto.Categories.Any())
                    {
                        // Categories are written through the inner hub, using the event saved
                        // above and the properties copied by InitializeHelperHubs.
                        var categoryResult = await _categoryHub.SaveCategoriesToDatabaseAsync(
                            competitionDto.Categories, competitionEvent, false, false);
                        // Assigning through the indexer overwrites any earlier error that has the
                        // same key instead of throwing on a duplicate.
                        foreach (var kvp in categoryResult.CategoryErrors)
                            lanrotroResponseSaveResult.CategoryErrors[kvp.Key] = kvp.Value;
                        foreach (var kvp in categoryResult.SegmentErrors)
                            lanrotroResponseSaveResult.SegmentErrors[kvp.Key] = kvp.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the two inner transactions end up here, including session
                // creation, the queries and the category save. They are all reported as
                // CompetitionSettingError, even when the setting had already been committed.
                lanrotroResponseSaveResult.CompetitionSettingError = $"Unexpected error: {ex.Message}";
            }

            return lanrotroResponseSaveResult;
        }
    }
}
