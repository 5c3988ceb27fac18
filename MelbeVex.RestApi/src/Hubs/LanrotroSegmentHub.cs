/*
 * Fetches segments of one category from the remote competition API and writes them into the local
 * NHibernate database, through hub methods that catch every exception and report success or an
 * error message instead of throwing. GetSegment and GetSegments import one or all segments through
 * SaveSegmentsToDatabaseAsync. That method matches each DTO to a local Segment, creates or updates
 * it, then maps its parameter and schedule rows; for GetSegments it also deletes linked local
 * segments the remote list no longer holds. GetSegmentRules reads the same single-segment resource
 * but only reapplies rule data to a segment already linked by external id. Each DTO is saved in
 * its own transaction, so a failing segment is rolled back and recorded while the others still
 * commit.
 */
using System.Net;
using System.Text.RegularExpressions;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.RestApi.Helpers;
using NHibernate.Linq;
using Newtonsoft.Json;
using ServiceContracts.Events.Segments;
using ServiceContracts.Lanrotro;
using ServiceContracts.Lanrotro.Enums;

namespace MelbeVex.RestApi.Hubs;

/// <summary>
/// Segment-related LANROTRO commands (get/import segments, rules, schedules).
/// </summary>
public class LanrotroSegmentHub : LanrotroBaseHub
{
    public LanrotroSegmentHub(IConfigurationHelper configurationHelper)
        : base(configurationHelper)
    {
    }

    /// <summary>
    /// Imports one segment without touching the category's other segments. removeMissingSegments is
    /// false, so unlike GetSegments no stale segment is deleted. Any error status other than 404
    /// makes EnsureSuccessStatusCode throw, and the catch turns the exception text into
    /// ErrorMessage.
    /// </summary>
    public async Task<GetSegmentResponse> GetSegment(GetSegmentRequest request)
    {
        var response = new GetSegmentResponse();

        try
        {
            // A non-numeric id such as "12a" stops here before any HTTP call. int.TryParse does
            // accept surrounding spaces and a sign, so " 12 " requests segment 12.
            if (!TryParseSegmentId(request.SegmentId, out int segmentId, out string errorMessage))
            {
                response.Success = false;
                response.ErrorMessage = errorMessage;
                return response;
            }

            var httpRequest = await CreateAuthenticatedRequestAsync(
                HttpMethod.Get, $"/api/competition/categories/{request.CategoryId}/segments/{segmentId}");

            var httpResponse = await HttpClient.SendAsync(httpRequest);
            // The warning is applied before any status check, so it stays on the response whatever
            // status follows, including 404 and thrown errors.
            ApplyApiCompatibilityWarning(response, httpResponse);

            // A 404 gets a readable not-found message rather than the exception text
            // EnsureSuccessStatusCode would produce.
            if (httpResponse.StatusCode == HttpStatusCode.NotFound)
            {
                response.Success = false;
                response.ErrorMessage = $"Segment {request.SegmentId} not found in category {request.CategoryId}";
                return response;
            }

            httpResponse.EnsureSuccessStatusCode();

            var responseContent = await httpResponse.Content.ReadAsStringAsync();
            var segment = JsonConvert.DeserializeObject<LanrotroSegmentDto>(responseContent);

            // A body of "null" deserializes to null. In that case nothing is saved, no save result
            // is applied, and Segment is returned as null.
            if (segment != null)
            {
                var saveResult = await SaveSegmentsToDatabaseAsync(new List<LanrotroSegmentDto> { segment }, request.CategoryId, removeMissingSegments: false);
                ApplySaveResult(response, saveResult);
            }

            response.Segment = segment;
            return response;
        }
        catch (Exception ex)
        {
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Reads the same single-segment resource as GetSegment but writes only rule-derived data,
    /// through ApplySegmentRulesFromDtoAsync. That method never creates a segment, so the segment
    /// must already be linked locally to this external id; otherwise the save result reports a
    /// missing dependency.
    /// </summary>
    public async Task<GetSegmentRulesResponse> GetSegmentRules(GetSegmentRulesRequest request)
    {
        var response = new GetSegmentRulesResponse();

        try
        {
            if (!TryParseSegmentId(request.SegmentId, out int segmentId, out var errorMessage))
            {
                response.Success = false;
                response.ErrorMessage = errorMessage;
                return response;
            }

            var httpRequest = await CreateAuthenticatedRequestAsync(
                HttpMethod.Get, $"/api/competition/categories/{request.CategoryId}/segments/{segmentId}");

            var httpResponse = await HttpClient.SendAsync(httpRequest);
            ApplyApiCompatibilityWarning(response, httpResponse);

            if (httpResponse.StatusCode == HttpStatusCode.NotFound)
            {
                response.Success = false;
                response.ErrorMessage = $"Segment {segmentId} not found in category {request.CategoryId}";
                return response;
            }

            httpResponse.EnsureSuccessStatusCode();

            var responseContent = await httpResponse.Content.ReadAsStringAsync();
            var segment = JsonConvert.DeserializeObject<LanrotroSegmentDto>(responseContent);
            var rules = segment?.SegmentRules;

            // When the remote segment has no rules object, nothing is written and the stored
            // parameters stay. The import path differs: there MapSegmentParameterAsync deletes
            // them.
            if (segment != null && rules != null)
            {
                var saveResult = await ApplySegmentRulesFromDtoAsync(segment, request.CategoryId, segmentId);
                ApplySaveResult(response, saveResult);
            }

            response.SegmentRules = rules;
            return response;
        }
        catch (Exception ex)
        {
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Performs a full sync of one category: every DTO is created or updated, and afterwards linked
    /// local segments absent from the list are deleted. An empty JSON array therefore removes every
    /// linked segment of the category.
    /// </summary>
    public async Task<GetSegmentsResponse> GetSegments(GetSegmentsRequest request)
    {
        var response = new GetSegmentsResponse();

        try
        {
            var httpRequest = await CreateAuthenticatedRequestAsync(
                HttpMethod.Get, $"/api/competition/categories/{request.CategoryId}/segments");

            var httpResponse = await HttpClient.SendAsync(httpRequest);
            ApplyApiCompatibilityWarning(response, httpResponse);
            // Unlike the single-segment calls, a 404 here is not special-cased; it reaches the
            // catch through EnsureSuccessStatusCode.
            httpResponse.EnsureSuccessStatusCode();

            var responseContent = await httpResponse.Content.ReadAsStringAsync();
            // A body without a list ("null" or nothing) is a failure, so it deletes no linked
            // segment of the category.
            var segments = JsonConvert.DeserializeObject<List<LanrotroSegmentDto>>(responseContent)
                ?? throw new InvalidOperationException("The segments list is missing from the response.");

            var saveResult = await SaveSegmentsToDatabaseAsync(segments, request.CategoryId, removeMissingSegments: true);
            ApplySaveResult(response, saveResult);

            // The response field holds plain objects, so the typed DTO list is cast element by
            // element.
            response.Segments = segments.Cast<object>().ToList();
            return response;
        }
        catch (Exception ex)
        {
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Keeps the segment's single SegmentParameter in step with the DTO rules. A missing rules
    /// object removes the parameter. Otherwise the parameter is found through the navigation
    /// property or a query, created if absent, and overwritten field by field. Nullable factors
    /// fall back to the defaults of a senior men's single segment.
    /// </summary>
    internal async Task MapSegmentParameterAsync(NHibernate.ISession session, Segment segment, LanrotroSegmentDto lanrotroSegment)
    {
        var segmentParameter = segment.SegmentParameter;
        if (lanrotroSegment.SegmentRules == null)
        {
            // The navigation property is tried first. For a segment already persisted (Id not 0),
            // a query catches a parameter row the property did not hold. An unsaved segment has no
            // row to delete.
            if (segmentParameter != null)
            {
                segment.SegmentParameter = null;
                await session.DeleteAsync(segmentParameter);
            }
            else if (segment.Id != 0)
            {
                var existingParameter = await session.Query<SegmentParameter>()
                    .FirstOrDefaultAsync(sp => sp.Segment.Id == segment.Id);
                segment.SegmentParameter = null;
                if (existingParameter != null)
                {
                    await session.DeleteAsync(existingParameter);
                }
            }
            return;
        }

        // The query covers a parameter that exists in the database but is not set on the entity,
        // so a second row is not created for the same segment.
        if (segmentParameter == null)
        {
            segmentParameter = await session.Query<SegmentParameter>()
                .FirstOrDefaultAsync(sp => sp.Segment.Id == segment.Id);
        }

        if (segmentParameter == null)
        {
            segmentParameter = new SegmentParameter { Segment = segment };
            segment.SegmentParameter = segmentParameter;
            await session.SaveAsync(segmentParameter);
        }
        else
        {
            // Both values are discarded; these reads only touch the two collections of a stored
            // parameter before the merge steps below edit them.
            _ = segmentParameter.SegmentSkatingComponents;
            _ = segmentParameter.SegmentDeductions;
        }

        // The defaults come from a rule built for a throwaway senior men's single segment, not
        // from this segment's own category. defaultRule is handed back to
        // SegmentRuleFactory.Dispose once the factors are set.
        var defaultSegment = GetDefault();
        var defaultRule = SegmentRuleFactory.FindRuleFrom(defaultSegment);

        // MapAdditionalTime returns null for anything except its three names, and such text leaves
        // the stored AdditionalTime unchanged.
        if (!string.IsNullOrEmpty(lanrotroSegment.SegmentRules?.AdditionalTime))
        {
            var additionalTime = MapAdditionalTime(lanrotroSegment.SegmentRules.AdditionalTime);
            if (additionalTime.HasValue)
                segmentParameter.AdditionalTime = additionalTime.Value;
        }

        // Each null factor in the DTO falls back to the default rule's value. A partial rules
        // object therefore resets the omitted factors rather than keeping the stored ones.
        segmentParameter.CreditForHighlight = lanrotroSegment.SegmentRules?.CreditForHighlight ?? defaultRule.CreditForHighlight;
        segmentParameter.GeneralComponentFactor = lanrotroSegment.SegmentRules?.GeneralComponentFactor ?? defaultRule.GeneralComponentFactor;
        segmentParameter.GeneralSegmentFactor = lanrotroSegment.SegmentRules?.GeneralSegmentFactor ?? defaultRule.GeneralSegmentFactor;
        segmentParameter.RepetitionFactor = lanrotroSegment.SegmentRules?.RepetitionFactor ?? defaultRule.RepetitionFactor;
        segmentParameter.SequenceFactor = lanrotroSegment.SegmentRules?.SequenceFactor ?? defaultRule.SequenceFactor;

        // VarietyBonus has no default-rule fallback: an absent value means false.
        segmentParameter.VarietyBonus = lanrotroSegment.SegmentRules?.VarietyBonus ?? false;

        if (!string.IsNullOrEmpty(lanrotroSegment.SegmentRules?.Priority))
        {
            var priority = MapPriority(lanrotroSegment.SegmentRules.Priority);
            if (priority.HasValue)
                segmentParameter.Priority = priority.Value;
        }

        // A zero or negative count keeps the stored number of judges.
        if (lanrotroSegment.NumberOfJudges > 0)
            segmentParameter.NumberOfJudges = lanrotroSegment.NumberOfJudges;

        // The merge runs only for a non-empty list. An empty or missing list keeps the stored
        // components, while a non-empty one replaces the whole set.
        var componentFactors = lanrotroSegment.SegmentRules?.ComponentFactors;
        if (componentFactors != null && componentFactors.Any())
        {
            MergeSkatingComponents(segmentParameter, componentFactors);
        }

        var deductionFactors = lanrotroSegment.SegmentRules?.DeductionFactors;
        if (deductionFactors != null && deductionFactors.Any())
        {
            MergeSegmentDeductions(segmentParameter, deductionFactors);
        }

        SegmentRuleFactory.Dispose(defaultRule);
        await session.UpdateAsync(segmentParameter);
    }

    /// <summary>
    /// Ensures the segment has a SegmentSchedule, creating one even when the DTO carries no rules,
    /// then copies the performance and warm-up durations. A duration that is missing or that
    /// ParseIso8601Duration rejects leaves the stored value; for example "PT4M" sets four minutes.
    /// </summary>
    internal async Task MapSegmentScheduleAsync(NHibernate.ISession session, Segment segment, LanrotroSegmentDto lanrotroSegment)
    {
        var segmentSchedule = segment.SegmentSchedule;
        if (segmentSchedule == null)
        {
            segmentSchedule = await session.Query<SegmentSchedule>()
                .Where(ss => ss.Segment.Id == segment.Id)
                .FirstOrDefaultAsync();
        }

        if (segmentSchedule == null)
        {
            segmentSchedule = new SegmentSchedule(segment);
            segment.SegmentSchedule = segmentSchedule;
            await session.SaveAsync(segmentSchedule);
        }

        if (!string.IsNullOrEmpty(lanrotroSegment.SegmentRules?.PerformanceTime))
        {
            var performanceTime = ParseIso8601Duration(lanrotroSegment.SegmentRules.PerformanceTime);
            if (performanceTime.HasValue)
            {
                segmentSchedule.Performance = performanceTime.Value;
            }
        }

        if (!string.IsNullOrEmpty(lanrotroSegment.SegmentRules?.WarmupGroup))
        {
            var warmupGroup = ParseIso8601Duration(lanrotroSegment.SegmentRules.WarmupGroup);
            if (warmupGroup.HasValue)
            {
                segmentSchedule.WarmupGroup = warmupGroup.Value;
            }
        }

        await session.UpdateAsync(segmentSchedule);
    }

    /// <summary>
    /// SaveSegmentsToDatabaseAsync uses this both to pick an unlinked local segment of the same
    /// type and to set the type. Both steps therefore agree even for a DTO with no type, where
    /// FreeSkating gives Free and null gives Single.
    /// </summary>
    internal Segment.Types MapSegmentType(SegmentTypeEnum? segmentType)
    {
        // A missing type and any unknown value map to Single.
        if (!segmentType.HasValue)
            return Segment.Types.Single;

        return segmentType.Value switch
        {
            SegmentTypeEnum.ShortProgram => Segment.Types.Short,
            SegmentTypeEnum.FreeSkating => Segment.Types.Free,
            SegmentTypeEnum.PatternDanceWithKeyPoints => Segment.Types.PatternDanceWithKeyPoint,
            SegmentTypeEnum.PatternDanceWithoutKeyPoints => Segment.Types.PatternDanceWithoutKeyPoint,
            SegmentTypeEnum.Exhibition => Segment.Types.Exhibition,
            _ => Segment.Types.Single,
        };
    }

    /// <summary>
    /// Reads only the time part of an ISO 8601 duration: whole-number hours, minutes and seconds
    /// after "PT". "PT1H30M" gives 1:30:00. "PT90S" gives 0:01:30 because the TimeSpan constructor
    /// carries the extra seconds over. A value without "PT", such as "P1D" or "P1DT2H", returns
    /// null.
    /// </summary>
    internal TimeSpan? ParseIso8601Duration(string? duration)
    {
        if (string.IsNullOrWhiteSpace(duration))
            return null;

        // The pattern is not anchored, so it matches the first "PT" anywhere. "PT" alone, or
        // "PT1.5S" where the fraction stops the seconds group, matches with no groups and yields
        // zero. A very long digit run makes int.Parse throw, and each caller's catch records that
        // as a failed save.
        var match = Regex.Match(duration, @"PT(?:(\d+)H)?(?:(\d+)M)?(?:(\d+)S)?");
        if (match.Success)
        {
            int hours = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : 0;
            int minutes = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0;
            int seconds = match.Groups[3].Success ? int.Parse(match.Groups[3].Value) : 0;
            return new TimeSpan(hours, minutes, seconds);
        }

        return null;
    }

    /// <summary>
    /// Upserts the DTOs into the category whose ExternalCategoryId equals categoryId and returns
    /// counts and per-segment errors instead of throwing. All DTOs share one session but each runs
    /// in its own transaction, so a failure rolls back only that DTO and processing continues. When
    /// removeMissingSegments is true, linked segments not in the list are deleted at the end.
    /// </summary>
    internal async Task<LanrotroResponseSaveResult> SaveSegmentsToDatabaseAsync(
        List<LanrotroSegmentDto> segments,
        int categoryId,
        bool removeMissingSegments = true)
    {
        var result = new LanrotroResponseSaveResult
        {
            EntityType = "Segment",
        };

        // A null list is treated as empty. With removeMissingSegments still true, the run then
        // deletes every linked segment of the category.
        if (segments == null)
            segments = new List<LanrotroSegmentDto>();

        try
        {
            using (var session = SessionManager.GetSession())
            {
                var category = await session.Query<Category>()
                    .Where(c => c.ExternalCategoryId == categoryId)
                    .FirstOrDefaultAsync();

                // An unknown category stops the whole import before any write and records the
                // category as a missing dependency for the caller.
                if (category == null)
                {
                    result.EntityErrors["_GeneralError"] = $"Category with ExternalCategoryId {categoryId} not found";
                    result.AddMissingDependency("Category", categoryId.ToString());
                    return result;
                }

                // Loaded before the loop, and reloaded with the same ids when a segment fails.
                // Segments added during this import are not in the list, so they are neither
                // matched by later DTOs nor considered for the stale-segment deletion below.
                var existingSegments = session.Query<Segment>()
                    .Where(s => s.ParentCategory.Id == category.Id)
                    .ToList();

                // New segments get sort orders after the current highest. With existing orders 1,
                // 2 and 5, the counter starts at 6; an empty category starts at 1.
                int segmentSortOrder = existingSegments.Any() ? existingSegments.Max(s => s.SortOrder) + 1 : 1;

                foreach (var lanrotroSegment in segments)
                {
                    using (var tx = session.BeginTransaction())
                    {
                        try
                        {
                            // Matching compares the external id as a string, so DTO id 42 matches
                            // only ExternalSegmentId "42".
                            var segment = existingSegments.FirstOrDefault(s => s.ExternalSegmentId == lanrotroSegment.SegmentId.ToString());
                            if (segment == null)
                            {
                                var mappedType = MapSegmentType(lanrotroSegment.SegmentType);
                                segment = existingSegments.FirstOrDefault(s => s.SegmentType == mappedType && string.IsNullOrEmpty(s.ExternalSegmentId));
                            }

                            if (segment != null)
                            {
                                // AutoMapper fills the entity first. The assignments below then
                                // override name, short name, link, type and status whatever the
                                // profile mapped, storing null names as empty strings.
                                Mapper.Map(lanrotroSegment, segment);
                                segment.Name = lanrotroSegment.Name ?? string.Empty;
                                segment.ShortName = lanrotroSegment.ShortName ?? string.Empty;
                                segment.ExternalSegmentId = lanrotroSegment.SegmentId.ToString();
                                segment.SegmentType = MapSegmentType(lanrotroSegment.SegmentType);
                                // Every imported segment, whether updated here or newly created
                                // below, is reset to Unscheduled.
                                segment.SegmentStatus = Segment.ScheduleStatus.Unscheduled;
                                // A zero or negative order keeps the current SortOrder.
                                if (lanrotroSegment.OrderWithinCategory > 0)
                                {
                                    segment.SortOrder = lanrotroSegment.OrderWithinCategory;
                                }

                                if (!string.IsNullOrEmpty(lanrotroSegment.SegmentRules?.StartSecondHalf))
                                {
                                    var startSecondHalf = ParseIso8601Duration(lanrotroSegment.SegmentRules.StartSecondHalf);
                                    if (startSecondHalf.HasValue)
                                    {
                                        segment.StartSecondHalf = startSecondHalf.Value;
                                    }
                                }
                            }
                            else
                            {
                                segment = Mapper.Map<Segment>(lanrotroSegment);
                                segment.ExternalSegmentId = lanrotroSegment.SegmentId.ToString();
                                segment.SegmentType = MapSegmentType(lanrotroSegment.SegmentType);
                                segment.ShortName = lanrotroSegment.ShortName ?? string.Empty;

                                // Used orders are read afresh for each new segment because updated
                                // segments may have taken new orders. Example: existing orders 1
                                // and 2 give a counter of 3; if an earlier DTO moved a segment to
                                // 3, the next new segment skips to 4 and the counter becomes 5.
                                // Only segments in existingSegments are checked, since new ones
                                // are never added to that list.
                                var usedSortOrders = existingSegments.Select(s => s.SortOrder).ToList();
                                while (usedSortOrders.Contains(segmentSortOrder))
                                    segmentSortOrder++;
                                segment.SortOrder = segmentSortOrder;
                                segmentSortOrder++;
                                segment.SegmentStatus = Segment.ScheduleStatus.Unscheduled;
                                segment.ParentCategory = category;

                                if (!string.IsNullOrEmpty(lanrotroSegment.SegmentRules?.StartSecondHalf))
                                {
                                    var startSecondHalf = ParseIso8601Duration(lanrotroSegment.SegmentRules.StartSecondHalf);
                                    if (startSecondHalf.HasValue)
                                    {
                                        segment.StartSecondHalf = startSecondHalf.Value;
                                    }
                                }

                                // New segments are saved with these three references set to null.
                                segment.OdfMessages = null;
                                segment.Officials = null;
                                segment.PdfMessages = null;

                                await session.SaveAsync(segment);
                            }

                            // Runs for both updated and new segments, so every import overwrites
                            // the verification settings before the parameter and schedule are
                            // mapped.
                            ApplyVerificationRuleFromImport(segment, lanrotroSegment);

                            // Both mappings use this session inside this DTO's transaction, so a
                            // failure in either also rolls back the segment changes made above.
                            await MapSegmentParameterAsync(session, segment, lanrotroSegment);
                            await MapSegmentScheduleAsync(session, segment, lanrotroSegment);

                            // DateTime.TryParse uses the current culture. Text it cannot read
                            // leaves the stored StartTime unchanged.
                            if (!string.IsNullOrEmpty(lanrotroSegment.StartTime) &&
                                DateTime.TryParse(lanrotroSegment.StartTime, out var startTime))
                            {
                                segment.StartTime = startTime;
                            }

                            await session.UpdateAsync(segment);
                            await tx.CommitAsync();
                            result.SuccessCount++;
                        }
                        catch (Exception ex)
                        {
                            // A rollback does not undo edits already made to loaded objects.
                            // Clearing the session and loading again means later DTOs work from
                            // database state, not from the failed DTO's partial changes.
                            await tx.RollbackAsync();
                            session.Clear();
                            category = await session.GetAsync<Category>(category.Id);
                            var existingIds = existingSegments.Select(s => s.Id).ToList();
                            existingSegments = session.Query<Segment>()
                                .Where(s => existingIds.Contains(s.Id))
                                .ToList();
                            result.FailureCount++;
                            // Errors are keyed by the DTO id, so two failing DTOs with the same id
                            // leave only the later message.
                            string id = $"Segment_{lanrotroSegment.SegmentId}";
                            result.EntityErrors[id] = $"Segment '{lanrotroSegment.Name}' " +
                                                      $"(ID: {lanrotroSegment.SegmentId}) failed: {ex.Message}";
                        }
                    }
                }

                // Deletion works from the list as loaded or reloaded above, which never includes
                // segments created in this call.
                if (removeMissingSegments)
                {
                    await DeleteSegmentsMissingFromImportAsync(session, existingSegments, segments, result);
                }
            }
        }
        catch (Exception ex)
        {
            // Failures outside the per-segment blocks, such as opening the session or the first
            // queries, end up here. Counts gathered before the failure are still returned.
            result.EntityErrors["_GeneralError"] = $"Unexpected error in SaveSegmentsToDatabaseAsync: {ex.Message}";
        }

        return result;
    }

    /// <summary>
    /// Rewrites only the rule-derived data of one already linked segment (StartSecondHalf,
    /// parameter and schedule) in a single transaction. Unlike the import path, it does not create,
    /// relink, rename or re-type the segment, and it leaves verification settings and start time
    /// untouched.
    /// </summary>
    private async Task<LanrotroResponseSaveResult> ApplySegmentRulesFromDtoAsync(
        LanrotroSegmentDto lanrotroSegment,
        int categoryId,
        int segmentId)
    {
        var result = new LanrotroResponseSaveResult
        {
            EntityType = "SegmentRules",
        };

        try
        {
            using (var session = SessionManager.GetSession())
            {
                using (var tx = session.BeginTransaction())
                {
                    try
                    {
                        var category = await session.Query<Category>()
                            .Where(c => c.ExternalCategoryId == categoryId)
                            .FirstOrDefaultAsync();

                        // A missing category or segment returns before anything is changed, so no
                        // commit happens.
                        if (category == null)
                        {
                            result.EntityErrors["_GeneralError"] = $"Category with ExternalCategoryId {categoryId} not found";
                            result.AddMissingDependency("Category", categoryId.ToString());
                            return result;
                        }

                        // Only an exact external-id match counts here. There is no fallback to an
                        // unlinked segment of the same type.
                        Segment? segment = await session.Query<Segment>()
                            .Where(s => s.ParentCategory.Id == category.Id && s.ExternalSegmentId == segmentId.ToString())
                            .FirstOrDefaultAsync();

                        if (segment == null)
                        {
                            result.EntityErrors["_GeneralError"] = $"Segment with ExternalSegmentId {segmentId} not found in category {categoryId}";
                            result.AddMissingDependency("Segment", segmentId.ToString());
                            return result;
                        }

                        if (!string.IsNullOrEmpty(lanrotroSegment.SegmentRules?.StartSecondHalf))
                        {
                            var startSecondHalf = ParseIso8601Duration(lanrotroSegment.SegmentRules.StartSecondHalf);
                            if (startSecondHalf.HasValue)
                            {
                                segment.StartSecondHalf = startSecondHalf.Value;
                            }
                        }

                        await MapSegmentParameterAsync(session, segment, lanrotroSegment);
                        await MapSegmentScheduleAsync(session, segment, lanrotroSegment);

                        await session.UpdateAsync(segment);
                        await tx.CommitAsync();
                        result.SuccessCount++;
                    }
                    catch (Exception ex)
                    {
                        await tx.RollbackAsync();
                        result.FailureCount++;
                        result.EntityErrors["_SegmentRulesError"] = $"Failed to save segment rules for segment {segmentId}: {ex.Message}";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            result.EntityErrors["_GeneralError"] = $"Unexpected error in ApplySegmentRulesFromDtoAsync: {ex.Message}";
        }

        return result;
    }

    /// <summary>
    /// The name is copied as given, null included. A non-blank name selects the custom rule and
    /// leaves ValidationYear alone. Otherwise the ISU rule is used with the last ValidationYear
    /// member; Enum.GetValues orders members by value, so this is the highest-valued one.
    /// </summary>
    private static void ApplyVerificationRuleFromImport(Segment segment, LanrotroSegmentDto lanrotroSegment)
    {
        segment.ValidationName = lanrotroSegment.VerificationRuleName;
        if (!string.IsNullOrWhiteSpace(lanrotroSegment.VerificationRuleName))
        {
            segment.VerificationRule = VerificationRule.Custom;
        }
        else
        {
            segment.VerificationRule = VerificationRule.Isu;
            segment.ValidationYear = Enum.GetValues<MelbeVex.Infrastructure.DomainModel.Competition.ValidationYear>().Last();
        }
    }

    /// <summary>
    /// A segment is stale when it has an external id that no imported DTO carries; segments without
    /// an external id are never deleted here. Example: imported ids 1 and 3, with local linked
    /// segments "1", "2", "3" and one unlinked segment, deletes only "2". Each deletion has its own
    /// transaction, and failures are recorded as errors without changing SuccessCount or
    /// FailureCount.
    /// </summary>
    private static async Task DeleteSegmentsMissingFromImportAsync(
        NHibernate.ISession session,
        List<Segment> existingSegments,
        List<LanrotroSegmentDto> importedSegments,
        LanrotroResponseSaveResult result)
    {
        var importedIds = importedSegments
            .Select(segment => segment.SegmentId.ToString())
            .ToHashSet();
        var staleSegments = existingSegments
            .Where(segment => !string.IsNullOrEmpty(segment.ExternalSegmentId)
                              && !importedIds.Contains(segment.ExternalSegmentId!))
            .ToList();

        foreach (var staleSegment in staleSegments)
        {
            using var tx = session.BeginTransaction();
            try
            {
                await LanrotroImportedRecordCleanup.DeleteSegmentAsync(session, staleSegment);
                await tx.CommitAsync();
            }
            catch (Exception ex)
            {
                await tx.RollbackAsync();
                var id = $"Segment_Delete_{staleSegment.ExternalSegmentId}";
                result.EntityErrors[id] = $"Failed to delete segment '{staleSegment.Name}' " +
                                          $"(ID: {staleSegment.ExternalSegmentId}): {ex.Message}";
            }
        }
    }

    /// <summary>
    /// Builds an unsaved senior men's Single segment in a new event with default settings. Its only
    /// use is to let SegmentRuleFactory supply fallback rule values.
    /// </summary>
    private static Segment GetDefault()
    {
        return new Segment(
            new Category(new CompetitionEvent(new CompetitionSetting(), false), Category.Types.Men)
            {
                Level = Category.Levels.Senior,
            }, Segment.Types.Single);
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "approx" returns null, which the caller treats as
    /// keeping the stored value.
    /// </summary>
    private static AdditionalTime? MapAdditionalTime(string? additionalTime)
    {
        if (string.IsNullOrWhiteSpace(additionalTime))
            return null;

        return additionalTime switch
        {
            "Approx" => AdditionalTime.Approx,
            "Add10Sec" => AdditionalTime.Add10Sec,
            "Max" => AdditionalTime.Max,
            _ => null
        };
    }

    /// <summary>
    /// Only the two exact, case-sensitive names map. Any other text returns null and leaves the
    /// stored priority unchanged.
    /// </summary>
    private static Priority? MapPriority(string? priority)
    {
        if (string.IsNullOrWhiteSpace(priority))
            return null;

        return priority switch
        {
            "ElementScoreDecide" => Priority.ElementScoreDecide,
            "ProgramComponentScoreDecides" => Priority.ProgramComponentScoreDecides,
            _ => null
        };
    }

    /// <summary>
    /// Unlike the two mappers above, blank or unknown text does not mean keeping the stored value:
    /// it maps to Referee. "Automatic" is stored as FsManager.
    /// </summary>
    private static Responsible MapResponsible(string? responsible)
    {
        if (string.IsNullOrWhiteSpace(responsible))
            return Responsible.Referee;

        return responsible switch
        {
            "Referee" => Responsible.Referee,
            "TechnicalPanel" => Responsible.TechnicalPanel,
            "FsManager" or "Automatic" => Responsible.FsManager,
            "Majority" => Responsible.Majority,
            _ => Responsible.Referee
        };
    }

    /// <summary>
    /// Makes the stored deductions equal the incoming set, keyed by deduction type. Stored types
    /// absent from the input are removed, matching types are updated in place, and new types are
    /// added. DTOs whose MapIndex LanrotroMapIndexCodec cannot convert are ignored, and when two
    /// DTOs share a type the later one wins.
    /// </summary>
    private static void MergeSegmentDeductions(SegmentParameter segmentParameter, IEnumerable<LanrotroDeductionFactorDto> deductionFactors)
    {
        var deductions = new Dictionary<int, LanrotroDeductionFactorDto>();
        foreach (var dto in deductionFactors)
        {
            if (dto == null)
                continue;
            // Type text that ParseDeductionType cannot read becomes key 0, so several unreadable
            // types collapse into one entry.
            if (LanrotroMapIndexCodec.TryToPersistedInt(dto.MapIndex, out _))
                deductions[ParseDeductionType(dto.Type)] = dto;
        }

        var currentDeductions = segmentParameter.SegmentDeductions;

        // Walking backwards keeps RemoveAt from shifting entries that have not been checked yet.
        for (int i = currentDeductions.Count - 1; i >= 0; i--)
        {
            if (!deductions.ContainsKey(currentDeductions[i].Type))
            {
                currentDeductions.RemoveAt(i);
            }
        }

        foreach (var deduction in deductions)
        {
            // A deduction counts as a majority deduction when its positive type number is also
            // defined in MajorityDeductionType.
            var isMajority = deduction.Key > 0 && Enum.IsDefined(typeof(MajorityDeductionType), deduction.Key);
            var existing = currentDeductions.FirstOrDefault(d => d.Type == deduction.Key);
            // The conversion already succeeded when the DTO was collected, so its result is not
            // checked again.
            LanrotroMapIndexCodec.TryToPersistedInt(deduction.Value.MapIndex, out var persistedMapIndex);
            if (existing != null)
            {
                existing.Factor = deduction.Value.Factor;
                existing.IsMajorityDeduction = isMajority;
                existing.MapIndex = persistedMapIndex;
                existing.Name = deduction.Value.Name;
                existing.Responsible = MapResponsible(deduction.Value.Responsible);
                existing.Value = deduction.Value.Value;
            }
            else
            {
                currentDeductions.Add(new SegmentDeduction
                {
                    Factor = deduction.Value.Factor,
                    IsMajorityDeduction = isMajority,
                    MapIndex = persistedMapIndex,
                    Name = deduction.Value.Name,
                    Responsible = MapResponsible(deduction.Value.Responsible),
                    Type = deduction.Key,
                    Value = deduction.Value.Value
                });
            }
        }
    }

    /// <summary>
    /// Applies the same replace-update-add merge to skating components, keyed by the Type that
    /// Adapt produces. A DTO with a factor of exactly 0 is skipped, so sending a zero factor
    /// removes any stored component of that type.
    /// </summary>
    private static void MergeSkatingComponents(SegmentParameter segmentParameter, IEnumerable<LanrotroComponentFactorDto> componentFactors)
    {
        var components = new Dictionary<int, ComponentFactorDto>();
        foreach (var dto in componentFactors)
        {
            if (dto == null || dto.Factor == 0.0m)
                continue;
            if (!LanrotroMapIndexCodec.TryToPersistedInt(dto.MapIndex, out var persistedMapIndex))
                continue;
            var factor = dto.Adapt(persistedMapIndex);
            components[factor.Type] = factor;
        }

        var currentComponents = segmentParameter.SegmentSkatingComponents;

        for (int i = currentComponents.Count - 1; i >= 0; i--)
        {
            if (!components.ContainsKey(currentComponents[i].Type))
            {
                currentComponents.RemoveAt(i);
            }
        }

        foreach (var component in components)
        {
            var existing = currentComponents.FirstOrDefault(c => c.Type == component.Key);
            if (existing != null)
            {
                existing.Factor = component.Value.Factor;
                existing.MapIndex = component.Value.MapIndex;
                existing.Name = component.Value.Name;
                existing.ShortName = component.Value.ShortName;
            }
            else
            {
                currentComponents.Add(new SegmentSkatingComponent
                {
                    Factor = component.Value.Factor,
                    MapIndex = component.Value.MapIndex,
                    Name = component.Value.Name,
                    ShortName = component.Value.ShortName,
                    Type = component.Key,
                });
            }
        }
    }

    /// <summary>
    /// Tries, in order, a plain integer, a DeductionType name, a MajorityDeductionType name (both
    /// name lookups case-insensitive), and then trailing digits. "Deduction7" gives 7, while empty
    /// or digit-free text gives 0. A name defined in both enums resolves through DeductionType.
    /// </summary>
    private static int ParseDeductionType(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return 0;

        if (int.TryParse(value, out var intValue))
            return intValue;

        if (Enum.TryParse<DeductionType>(value, ignoreCase: true, out var deductionTypeValue))
            return (int)deductionTypeValue;

        if (Enum.TryParse<MajorityDeductionType>(value, ignoreCase: true, out var majorityDeductionTypeValue))
            return (int)majorityDeductionTypeValue;

        var match = Regex.Match(value, @"(\d+)$");
        return match.Success ? int.Parse(match.Groups[1].Value) : 0;
    }

    /// <summary>
    /// Applies the same integer and trailing-digit rules without the enum lookups: "12" and
    /// "Component12" both give 12, and "PCS" gives 0.
    /// </summary>
    private static int ParseFactorType(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return 0;

        if (int.TryParse(value, out var intValue))
            return intValue;

        var match = Regex.Match(value, @"(\d+)$");
        return match.Success ? int.Parse(match.Groups[1].Value) : 0;
    }

    /// <summary>
    /// On failure parsedId is 0 and the message embeds the raw input. Null input fails because
    /// int.TryParse returns false for null.
    /// </summary>
    private static bool TryParseSegmentId(string? segmentId, out int parsedId, out string? errorMessage)
    {
        if (int.TryParse(segmentId, out parsedId))
        {
            errorMessage = null;
            return true;
        }

        parsedId = 0;
        errorMessage = $"Invalid segment ID format: {segmentId}";
        return false;
    }
}
