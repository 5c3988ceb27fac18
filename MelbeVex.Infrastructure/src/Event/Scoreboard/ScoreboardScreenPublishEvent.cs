/*
 * Prism event naming a scoreboard screen type, scoped by its payload to one segment and warm-up
 * group.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Scoreboard
{
    public class ScoreboardScreenPublishEvent : PubSubEvent<ScoreboardScreenPublishEventArgs> {}

    public class ScoreboardScreenPublishEventArgs
    {
        public int SegmentId { get; set; }
        public ScoreboardScreenType Type { get; set; }
        public int WarmupGroup { get; set; }
    }
}
