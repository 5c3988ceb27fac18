/*
 * Validates and normalizes LANROTRO segment layout JSON. The text must parse as a JSON object
 * holding a "panel" or "Panel" object; then ScoringLayoutJson lowercases expert enum strings
 * across the whole document and the result is re-serialized indented. TryCreateSegmentLayoutJson
 * passes either the stored source JSON or a serialization of the DTO through that same check.
 * BuildSegmentsEndpointPath fills the category id into the endpoint path.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceContracts.Lanrotro;

namespace MelbeVex.RestApi.Helpers
{
    /// <summary>
    /// Normalizes panel JSON for /api/competition/categories/{categoryId}/segments (LANROTRO custom layouts).
    /// Expert enum values are written in lowercase.
    /// </summary>
    public static class LanrotroCustomLayoutJson
    {
        public const string EndpointPathTemplate = "/api/competition/categories/{0}/segments";

        /// <summary>
        /// Normalizes a raw LANROTRO segment <c>panel</c> JSON document: expert enum strings use lowercase
        /// canonical names.
        /// </summary>
        public static bool TryNormalize(string json, out string normalizedJson, out string errorMessage)
        {
            normalizedJson = null;
            errorMessage = null;

            // Empty or whitespace-only input fails with a message before any parsing.
            if (string.IsNullOrWhiteSpace(json))
            {
                errorMessage = "Layout JSON is empty.";
                return false;
            }

            JObject root;
            try
            {
                // Only JsonReaderException becomes an error message; any other exception
                // propagates to the caller.
                root = JObject.Parse(json);
            }
            catch (JsonReaderException e)
            {
                errorMessage = "Layout JSON is invalid: " + e.Message;
                return false;
            }

            // The lowercase key is tried first, so when both keys exist "panel" wins; a missing,
            // null or non-object value fails.
            JToken panelToken = root["panel"] ?? root["Panel"];
            if (!(panelToken is JObject))
            {
                errorMessage = "Layout JSON must contain a 'panel' object.";
                return false;
            }

            // The whole root, not just the panel, is passed and changed in place before it is
            // serialized.
            ScoringLayoutJson.LowercaseExpertEnums(root);
            // Indented output means the returned text can differ from the input even when no enum
            // value changed.
            normalizedJson = root.ToString(Formatting.Indented);
            return true;
        }

        public static string BuildSegmentsEndpointPath(int externalCategoryId)
        {
            // For example, 42 gives "/api/competition/categories/42/segments".
            return string.Format(EndpointPathTemplate, externalCategoryId);
        }

        /// <summary>
        /// Prefer saved <c>panel</c> JSON; otherwise serialize the DTO (canonical JSON for upload).
        /// </summary>
        public static bool TryCreateSegmentLayoutJson(LanrotroSegmentScoringLayoutDto scoringLayout,
            out string normalizedJson, out string errorMessage)
        {
            normalizedJson = null;
            errorMessage = null;

            if (scoringLayout == null)
            {
                errorMessage = "Segment has no scoringLayout.";
                return false;
            }

            string raw = scoringLayout.SourceJson;
            if (string.IsNullOrWhiteSpace(raw))
            {
                // The serialized DTO goes through the same validation, so this fallback succeeds
                // only if the serialized output has a panel or Panel object.
                raw = JsonConvert.SerializeObject(scoringLayout);
            }

            return TryNormalize(raw, out normalizedJson, out errorMessage);
        }
    }
}
