/*
 * Sends a list of ScoreboardNameContainer entries for the scoreboard.
 */
using System.Collections.Generic;

namespace ServiceContracts.ScoreBoard
{
    public class ScoreboardNamesRequest
    {
        public List<ScoreboardNameContainer> ScoreboardNames { get; set; }
    }
}
