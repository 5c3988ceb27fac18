/*
 * Turns the scoreboard clock display on or off through IsVisible.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowClockRequest
    {
        public bool IsVisible { get; set; }
    }
}
