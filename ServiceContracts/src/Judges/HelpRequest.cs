/*
 * A judge's help flag, tagged with that judge's index.
 */
namespace ServiceContracts.Judges
{
    public class HelpRequest : Request
    {
        public int JudgeIndex { get; set; }
        public bool RequiresHelp { get; set; }
    }
}
