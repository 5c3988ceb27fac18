/*
 * Carries two birthdate strings as plain settable properties.
 */
namespace MelbeVex.ScoreBoard.Helper;

public class ScoreboardInformation
{
    public string Birthdate { get; set; }
    
    public string Birthdate2 { get; set; }
}
