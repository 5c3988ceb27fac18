using ServiceContracts.ScoreBoard;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    /// <summary>
    /// One row of the medal standings: the place and, once results exist, the competitor (or
    /// team) holding it. The medal send buttons take the row as their target.
    /// </summary>
    public class MedalWrapper : IVictoryCeremonySendTarget
    {
        public MedalWrapper(Place medal)
        {
            Medal = medal;
        }

        public int? CompetitorId { get; set; }

        public Place Medal { get; }

        public string Name { get; set; }

        public string Noc { get; set; }
    }
}
