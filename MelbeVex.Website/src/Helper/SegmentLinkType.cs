namespace MelbeVex.Website.Helper;

/// <summary>
/// Selects the suffix of a segment page name.
/// </summary>
public enum SegmentLinkType
{
    Judge,
    SegmentResult
}
