/*
 * A judge's confirmation flag, tagged with that judge's index.
 */
namespace ServiceContracts.Judges
{
    public class ConfirmationRequest : Request
    {
        public bool Confirmed { get; set; }
        public int JudgeIndex { get; set; }
    }
}
