using System;
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// The generated package as indented JSON with a suggested file name and the counts it holds.
    /// </summary>
    public class GenerateSegmentResultsFileResponse : Response
    {
        public int AthleteCount { get; set; }
        public int CategoryCount { get; set; }
        public string FileName { get; set; }
        public string JsonContent { get; set; }
        public int SegmentCount { get; set; }
    }

    /// <summary>
    /// The stored keys; an empty ApiKey comes with Success false.
    /// </summary>
    public class GetApiKeyResponse : Response
    {
        public string ApiKey { get; set; }
        public string ResultsApiKey { get; set; }
    }

    /// <summary>
    /// Id and label of one stored category, for the category picker.
    /// </summary>
    public class CategoryForUiDto
    {
        public int CategoryId { get; set; }
        public string DisplayName { get; set; }
    }

    public class GetCategoriesFromDatabaseResponse : Response
    {
        public List<CategoryForUiDto> Categories { get; set; } = new List<CategoryForUiDto>();
    }

    /// <summary>
    /// The lists of the federation responses below hold the received DTOs as plain objects, as
    /// they are shown to the user as JSON.
    /// </summary>
    public class GetCategoriesResponse : Response
    {
        public List<object> Categories { get; set; }
    }

    public class GetCategoryResponse : Response
    {
        public object Category { get; set; }
    }

    public class GetClubsResponse : Response
    {
        public List<object> Clubs { get; set; }
    }

    public class GetCompetitionResponse : Response
    {
        public object Competition { get; set; }
    }

    public class GetCompetitorsResponse : Response
    {
        public List<object> Competitors { get; set; }
    }

    public class GetElementsResponse : Response
    {
        public List<object> Elements { get; set; }
    }

    public class GetNationsResponse : Response
    {
        public List<object> Nations { get; set; }
    }

    public class GetOfficialsResponse : Response
    {
        public List<object> Officials { get; set; }
    }

    public class GetPeopleResponse : Response
    {
        public List<object> People { get; set; }
    }

    public class GetSegmentResponse : Response
    {
        public object Segment { get; set; }
    }

    public class GetSegmentRulesResponse : Response
    {
        public object SegmentRules { get; set; }
    }

    public class GetSegmentsResponse : Response
    {
        public List<object> Segments { get; set; }
    }

    /// <summary>
    /// Only the base address of the service; the key is never included.
    /// </summary>
    public class GetSettingsResponse : Response
    {
        public string ApiBaseUrl { get; set; }
    }

    public class GetTeamsResponse : Response
    {
        public List<object> Teams { get; set; }
    }

    public class GetVerificationRulesResponse : Response
    {
        public List<object> VerificationRules { get; set; }
    }

    public class ImportSegmentResultsResponse : Response
    {
        public int ImportedCount { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Answered by the hub itself, so it says nothing about the remote service.
    /// </summary>
    public class PingResponse : Response
    {
        public string Message { get; set; }
        public string Status { get; set; }
        public DateTime Timestamp { get; set; }
        public string Version { get; set; }
    }

    public class SaveApiKeyResponse : Response
    {
        public string Message { get; set; }
    }

    public class SendSegmentResultsResponse : Response
    {
        public int AthleteCount { get; set; }
        public string Message { get; set; }
    }
}
