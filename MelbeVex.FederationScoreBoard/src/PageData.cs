/*
 * Holds one rendered scoreboard page: its markup content and its output file name.
 */
namespace MelbeVex.FederationScoreBoard;

public class PageData
{
    public string Content { get; set; }

    public string Name { get; set; }
}
