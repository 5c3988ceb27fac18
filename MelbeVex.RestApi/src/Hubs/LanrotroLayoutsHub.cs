/*
 * Stores scoring-layout JSON on competition segments, either from a document the caller supplies
 * or by pulling segment data from the remote LANROTRO API. ImportCustomLayout checks and
 * normalizes the supplied JSON, then writes it onto one segment in its own transaction.
 * GetCustomLayouts takes the most recently imported competition and groups its segments by the
 * parent category's external id. It calls ImportLayoutsForCategoryAsync once per category inside
 * one shared transaction, and that helper adds a result item for each segment to the shared
 * response. Summary warnings are then derived from those items, and exceptions are reported on the
 * response.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.RestApi.Helpers;
using Newtonsoft.Json;
using ServiceContracts.Lanrotro;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelbeVex.RestApi.Hubs
{
    public class LanrotroLayoutsHub : LanrotroBaseHub
    {
        public LanrotroLayoutsHub(IConfigurationHelper configurationHelper) : base(configurationHelper) { }

        /// <summary>
        /// Writes caller-supplied layout JSON onto a single segment. Failures come back on the
        /// response, with ErrorMessage set, instead of being thrown.
        /// </summary>
        public async Task<ImportCustomLayoutResponse> ImportCustomLayout(ImportCustomLayoutRequest request)
        {
            // The segment id is echoed back even on failure, and is 0 when the request itself is
            // null.
            var response = new ImportCustomLayoutResponse
            {
                SegmentId = request?.SegmentId ?? 0
            };

            try
            {
                if (request == null)
                {
                    response.Success = false;
                    response.ErrorMessage = "Import request is required.";
                    return response;
                }

                string normalizedJson;
                string errorMessage;
                // The JSON is validated before a session is opened, so invalid input never touches
                // the database.
                if (!LanrotroCustomLayoutJson.TryNormalize(request.JsonContent, out normalizedJson, out errorMessage))
                {
                    response.Success = false;
                    response.ErrorMessage = errorMessage;
                    return response;
                }

                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    // GetAsync yields null for an unknown id, which is reported below.
                    Segment segment = await session.GetAsync<Segment>(request.SegmentId);
                    if (segment == null)
                    {
                        response.Success = false;
                        response.ErrorMessage = $"Segment {request.SegmentId} was not found.";
                        // Returning here disposes the transaction without committing it, so
                        // nothing is written.
                        return response;
                    }

                    segment.CustomLayoutJson = normalizedJson;
                    await session.UpdateAsync(segment);
                    await tx.CommitAsync();

                    response.SegmentName = segment.Name;
                    // This path saves at most one segment, so the count is either left unset or 1.
                    response.SavedCount = 1;
                }
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ErrorMessage = ex.Message;
                // Logging is skipped when no logger is available, but the error still reaches the
                // caller.
                LoggingWrapper?.Error(ex, "Failed to import custom layout");
            }

            return response;
        }

        /// <summary>
        /// Pulls scoring layouts for every segment of the latest imported competition and saves
        /// them, reporting one item per segment.
        /// </summary>
        public async Task<GetCustomLayoutsResponse> GetCustomLayouts()
        {
            // The {0} placeholder stands for an external category id, matching the per-category
            // requests made below.
            var response = new GetCustomLayoutsResponse
            {
                EndpointPathTemplate = "/api/competition/categories/{0}/segments"
            };

            try
            {
                using (var session = SessionManager.GetSession())
                {
                    // default(int?) is null, so only competitions with an external id qualify, and
                    // the highest Id wins.
                    CompetitionEvent competition = await session.Query<CompetitionEvent>()
                        .Where(competitionEvent => competitionEvent.ExternalCompetitionId != default(int?))
                        .OrderByDescending(competitionEvent => competitionEvent.Id)
                        .FirstOrDefaultAsync();

                    if (competition == null)
                    {
                        response.Success = false;
                        response.ErrorMessage = "No imported LANROTRO competition found. Please call Get Competition first.";
                        return response;
                    }

                    // The ordering by category and then segment sort order fixes the order of the
                    // result items.
                    List<Segment> segments = await session.Query<Segment>()
                        .Where(segment => segment.ParentCategory.ParentEvent.Id == competition.Id)
                        .OrderBy(segment => segment.ParentCategory.SortOrder)
                        .ThenBy(segment => segment.SortOrder)
                        .ToListAsync();

                    if (segments.Count == 0)
                    {
                        // An empty competition is only a warning, and Success is not set to false.
                        response.Warnings.Add("No segments found for the imported competition.");
                        return response;
                    }

                    // Segments loaded above are tracked by this session, so layouts assigned in
                    // the helper are persisted when this transaction commits.
                    using (var tx = session.BeginTransaction())
                    {
                        // The key is null when a segment has no parent category or its category
                        // lacks an external id.
                        foreach (var segmentGroup in segments.GroupBy(segment => segment.ParentCategory?.ExternalCategoryId))
                        {
                            if (!segmentGroup.Key.HasValue)
                            {
                                foreach (Segment segment in segmentGroup)
                                {
                                    // These items carry no HTTP status and Saved stays false,
                                    // which matters for the warning checks below.
                                    response.Items.Add(new CustomLayoutImportItem
                                    {
                                        SegmentId = segment.Id,
                                        SegmentName = segment.Name,
                                        ExternalSegmentId = segment.ExternalSegmentId,
                                        Message = "Segment is missing ExternalCategoryId."
                                    });
                                }
                                continue;
                            }

                            // A true result means the API answered 401, so the remaining
                            // categories are not requested. Layouts already assigned for earlier
                            // categories are still committed. For example, with categories A, B
                            // and C where B returns 401, A is saved, B's segments are failed, and
                            // C is never fetched.
                            if (await ImportLayoutsForCategoryAsync(segmentGroup.Key.Value, segmentGroup.ToList(), response))
                            {
                                break;
                            }
                        }

                        await tx.CommitAsync();
                    }
                }

                // These warnings are added only when nothing was saved but at least one item was
                // recorded.
                if (response.SavedCount == 0 && response.Items.Count > 0)
                {
                    // This branch is taken when every item came from a 404 or 501 response.
                    if (response.Items.TrueForAll(item => item.HttpStatusCode == 404 || item.HttpStatusCode == 501))
                    {
                        response.Warnings.Add("LANROTRO segments endpoint returned 404/501, so scoringLayout could not be imported.");
                    }
                    else if (response.Items.TrueForAll(item => !item.HttpStatusCode.HasValue || item.HttpStatusCode == 200) &&
                             response.Items.TrueForAll(item => !item.Saved))
                    {
                        // This applies when every item has no status or a 200 status and none was
                        // saved. A mix of 404 items and status-less items matches neither branch,
                        // so no warning is added.
                        response.Warnings.Add("No scoringLayout was returned on the imported segments.");
                    }
                }
            }
            catch (InvalidOperationException ex) when (ex.Message.IndexOf("API key", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // An InvalidOperationException whose message mentions an API key is reported
                // without logging, unlike the general catch below.
                response.Success = false;
                response.ErrorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ErrorMessage = ex.Message;
                LoggingWrapper?.Error(ex, "Failed to get custom layouts from LANROTRO API");
            }

            return response;
        }

        /// <summary>
        /// Fetches one category's remote segments and applies their layouts to the given local
        /// segments. It returns true only on 401, which tells the caller to stop.
        /// </summary>
        private async Task<bool> ImportLayoutsForCategoryAsync(
            int externalCategoryId,
            IReadOnlyList<Segment> segments,
            GetCustomLayoutsResponse hubResponse)
        {
            string endpointPath = LanrotroCustomLayoutJson.BuildSegmentsEndpointPath(externalCategoryId);
            HttpRequestMessage request = await CreateAuthenticatedRequestAsync(HttpMethod.Get, endpointPath);
            HttpResponseMessage httpResponse = await HttpClient.SendAsync(request);
            ApplyApiCompatibilityWarning(hubResponse, httpResponse);

            // The cast always produces a value. It is nullable only to match the item field.
            int? statusCode = (int)httpResponse.StatusCode;
            // The body is read before the status checks so the generic failure branch can include
            // it in its message.
            string responseBody = await httpResponse.Content.ReadAsStringAsync();

            // A 401 fails the whole response and counts every segment in this category as a failed
            // save.
            if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
            {
                hubResponse.Success = false;
                hubResponse.ErrorMessage = "401 Unauthorized";
                foreach (Segment segment in segments)
                {
                    hubResponse.FailedSaveCount++;
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false, "Unauthorized."));
                }
                return true;
            }

            // 404 and 501 do not increase FailedSaveCount. This lets GetCustomLayouts treat them
            // as an unsupported endpoint rather than as errors.
            if (httpResponse.StatusCode == HttpStatusCode.NotFound ||
                httpResponse.StatusCode == HttpStatusCode.NotImplemented)
            {
                foreach (Segment segment in segments)
                {
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false, $"Segments endpoint returned {statusCode}."));
                }
                return false;
            }

            // Any other non-success status counts each segment as failed and includes the response
            // body in its message.
            if (!httpResponse.IsSuccessStatusCode)
            {
                foreach (Segment segment in segments)
                {
                    hubResponse.FailedSaveCount++;
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false, $"HTTP {statusCode}: {responseBody}"));
                }
                return false;
            }

            List<LanrotroSegmentDto> remoteSegments;
            try
            {
                // A literal null body deserializes to null. It becomes an empty list, so every
                // segment then reports that it was not returned.
                remoteSegments = JsonConvert.DeserializeObject<List<LanrotroSegmentDto>>(responseBody) ?? new List<LanrotroSegmentDto>();
            }
            catch (JsonException ex)
            {
                foreach (Segment segment in segments)
                {
                    hubResponse.FailedSaveCount++;
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false,
                        "Segments response was not a SegmentDto list: " + ex.Message));
                }
                return false;
            }

            foreach (Segment segment in segments)
            {
                // Without an external id, the segment cannot be matched to remote data, so it
                // counts as a failed save.
                if (string.IsNullOrWhiteSpace(segment.ExternalSegmentId))
                {
                    hubResponse.FailedSaveCount++;
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false, "Segment is missing ExternalSegmentId."));
                    continue;
                }

                // Matching is exact string equality on the remote id's text form, so a local id
                // such as "042" would not match a remote 42.
                LanrotroSegmentDto remoteSegment = remoteSegments.FirstOrDefault(candidate =>
                    candidate.SegmentId.ToString() == segment.ExternalSegmentId);

                if (remoteSegment == null)
                {
                    // A segment missing from the response is reported but not counted as a failed
                    // save.
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false, "Segment was not returned by the segments endpoint."));
                    continue;
                }

                if (remoteSegment.ScoringLayout == null)
                {
                    // An absent layout is reported but not counted as a failure, which feeds the
                    // "no scoringLayout" warning.
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false, "Segment has no scoringLayout."));
                    continue;
                }

                string normalizedJson;
                string errorMessage;
                // Only a layout that fails conversion increases FailedSaveCount.
                if (!LanrotroCustomLayoutJson.TryCreateSegmentLayoutJson(remoteSegment.ScoringLayout, out normalizedJson, out errorMessage))
                {
                    hubResponse.FailedSaveCount++;
                    hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, false, errorMessage));
                    continue;
                }

                // No explicit update is issued. The change is saved through session tracking when
                // GetCustomLayouts commits.
                segment.CustomLayoutJson = normalizedJson;
                hubResponse.SavedCount++;
                hubResponse.Items.Add(CreateLayoutItem(segment, statusCode, true, "Layout saved."));
            }

            // Returning false lets the caller go on to the next category.
            return false;
        }

        /// <summary>
        /// Copies the segment's identifiers into a result item together with the outcome of one
        /// import attempt.
        /// </summary>
        private static CustomLayoutImportItem CreateLayoutItem(Segment segment, int? statusCode, bool saved, string message)
        {
            return new CustomLayoutImportItem
            {
                SegmentId = segment.Id,
                SegmentName = segment.Name,
                ExternalSegmentId = segment.ExternalSegmentId,
                HttpStatusCode = statusCode,
                Saved = saved,
                Message = message
            };
        }
    }
}
