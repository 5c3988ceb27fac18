using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.RestApi.Helpers;

/// <summary>
/// Helper class to aggregate save results and errors from LANROTRO API responses.
/// Used to collect success/failure counts and categorize errors/dependencies.
/// </summary>
public class LanrotroResponseSaveResult
{
    /// <summary>Error message from saving the competition event, if any.</summary>
    public string? CompetitionEventError { get; set; }

    /// <summary>Error message from saving the competition setting, if any.</summary>
    public string? CompetitionSettingError { get; set; }

    /// <summary>Total entities that failed to save.</summary>
    public int FailureCount { get; set; }

    /// <summary>True if any critical (competition-level) error occurred.</summary>
    public bool HasCriticalErrors
    {
        // Only the two competition-level messages count here; category, segment and entity errors
        // are never critical.
        get { return !string.IsNullOrEmpty(CompetitionSettingError) || !string.IsNullOrEmpty(CompetitionEventError); }
    }

    /// <summary>True if any errors or missing dependencies exist.</summary>
    public bool HasErrors
    {
        // Warnings are not counted, so a result with only warnings still reports no errors.
        get { return !string.IsNullOrEmpty(CompetitionSettingError) || !string.IsNullOrEmpty(CompetitionEventError) || CategoryErrors.Count > 0 || SegmentErrors.Count > 0 || EntityErrors.Count > 0 || MissingDependencies.Count > 0; }
    }

    /// <summary>Total entities successfully saved.</summary>
    public int SuccessCount { get; set; }

    /// <summary>
    /// Add a missing dependency reference (e.g., "Missing MusicTrack(s): 123, 456, 789").
    /// Dependencies are deduplicated by type and identifier.
    /// </summary>
    public void AddMissingDependency(string dependencyType, string dependencyIdentifier)
    {
        // Null or empty type or identifier is ignored silently, so no blank key or entry ever
        // reaches the message.
        if (string.IsNullOrEmpty(dependencyType) || string.IsNullOrEmpty(dependencyIdentifier)) return;

        if (!MissingDependencies.TryGetValue(dependencyType, out var identifierSet))
        {
            identifierSet = new HashSet<string>();
            MissingDependencies[dependencyType] = identifierSet;
        }

        // HashSet.Add ignores a repeated identifier, so reporting the same reference twice lists
        // it once.
        identifierSet.Add(dependencyIdentifier);
    }

    /// <summary>
    /// Build a human-readable message about missing dependencies.
    /// Abbreviates lists longer than 10 IDs to prevent extremely long warning messages.
    /// Returns null if no missing dependencies.
    /// </summary>
    public string? GetMissingDependenciesMessage()
    {
        if (MissingDependencies.Count == 0) return null;

        var missingMessages = new List<string>();
        foreach (var (entityType, identifiers) in MissingDependencies)
        {
            // Identifiers sort as strings, so "100" comes before "99"; the ordering keeps the
            // message stable despite HashSet order.
            var identifierList = identifiers.OrderBy(id => id).ToList();
            const int maxIdsToShow = 10;

            if (identifierList.Count <= maxIdsToShow)
            {
                var idsString = string.Join(", ", identifierList);
                missingMessages.Add($"Missing {entityType}(s): {idsString}");
            }
            else
            {
                var shownIds = string.Join(", ", identifierList.Take(maxIdsToShow));
                var remaining = identifierList.Count - maxIdsToShow;
                // For 13 identifiers this shows the first 10 after sorting, then "... and 3 more".
                missingMessages.Add($"Missing {entityType}(s): {shownIds} ... and {remaining} more");
            }
        }

        // Each entity type gets its own line, in the dictionary's enumeration order.
        return string.Join("\n", missingMessages);
    }

    /// <summary>
    /// Build a summary message about overall save results.
    /// Includes success/failure counts and all errors (critical, category, entity-specific).
    /// </summary>
    public string GetSummaryMessage()
    {
        // The short form is used whenever HasErrors is false, even if FailureCount is nonzero;
        // Warnings and missing dependencies are never part of this message, although missing
        // dependencies alone make HasErrors true and so skip the short form.
        if (!HasErrors) return $"Successfully saved all {EntityType}s";

        var parts = new List<string>();

        // The count line is left out when both counts are zero, for example when only a critical
        // error occurred before anything was saved.
        if (SuccessCount > 0 || FailureCount > 0) parts.Add($"Saved {SuccessCount} {EntityType}(s), {FailureCount} failed");

        if (!string.IsNullOrEmpty(CompetitionSettingError)) parts.Add(CompetitionSettingError);
        if (!string.IsNullOrEmpty(CompetitionEventError)) parts.Add(CompetitionEventError);
        // Only the messages are joined; dictionary keys (category, segment or entity IDs) do not
        // appear, so each message should name its own record.
        if (CategoryErrors.Any()) parts.Add($"Category errors: {string.Join("; ", CategoryErrors.Values)}");
        if (SegmentErrors.Any()) parts.Add($"Segment errors: {string.Join("; ", SegmentErrors.Values)}");
        if (EntityErrors.Any()) parts.Add($"{EntityType} errors: {string.Join("; ", EntityErrors.Values)}");

        // Parts are joined on one line with " | ", unlike the missing-dependency message, which
        // uses line breaks.
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// Dictionary of category IDs to error messages for category-level save errors.
    /// </summary>
    public Dictionary<int, string> CategoryErrors { get; set; } = new();

    /// <summary>True if competition event save completed without error.</summary>
    public bool CompetitionEventSaved { get; set; } = true;

    /// <summary>True if competition setting save completed without error.</summary>
    public bool CompetitionSettingSaved { get; set; } = true;

    /// <summary>
    /// Dictionary of entity IDs to error messages for entity-specific save errors
    /// (e.g., Judge save errors, Entry save errors).
    /// </summary>
    public Dictionary<string, string> EntityErrors { get; set; } = new();

    /// <summary>
    /// Entity type being saved (e.g., "Judge", "Competitor") for error reporting.
    /// </summary>
    public string EntityType { get; set; } = string.Empty;

    /// <summary>
    /// Dictionary of missing entity types to sets of their identifiers.
    /// Example: { "MusicTrack": {"123", "456"}, "Image": {"789"} }.
    /// </summary>
    public Dictionary<string, HashSet<string>> MissingDependencies { get; set; } = new();

    /// <summary>
    /// Dictionary of segment IDs to error messages for segment-specific save errors.
    /// </summary>
    public Dictionary<int, string> SegmentErrors { get; set; } = new();

    /// <summary>
    /// List of non-fatal warnings (e.g., "Judge 'John Doe' already exists in database").
    /// </summary>
    public List<string> Warnings { get; set; } = new();
}
