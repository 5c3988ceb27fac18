/*
 * Selects the suffix GetCategoryLink appends: "EN" for Entries, "RS" for Results.
 */
namespace MelbeVex.Website.Helper;

public enum CategoryLinkType
{
    Entries,
    Results
}
