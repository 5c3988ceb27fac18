/*
 * Drives a message listener through a Prism event aggregator and checks what it hands to the live
 * feed publisher. The publisher and the transport time are DispatchProxy recorders, so every call
 * is queued with its method name and arguments. The factory hands out one shared publisher, so all
 * publications land in one queue. Calls may be recorded away from the test thread, so tests poll
 * that queue with WaitFor, and where nothing must happen they sleep a fixed time and then check.
 * Clock tests first publish a current-skater change and wait for its lookup, so the listener knows
 * the focused competitor before the clock event arrives.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Event.Clock;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Scoreboard;
using MelbeVex.SharedCommands;
using MelbeVex.TimingScoringFeed.Handling;
using MelbeVex.TimingScoringFeed.Transport.RealTime;
using Prism.Events;
using ServiceContracts.RunPerformance;
using Xunit;
using ScheduleStatus = MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus;

namespace Feed.Tests.TimingScoringFeed;

/// <summary>
/// The message listener of the timing and scoring feed (MelbeVex.TimingScoringFeed) turns backend
/// events into feed publications. The feed publisher is replaced by a recorder, so no DDS library
/// is needed.
/// </summary>
public class MessageListenerTests
{
    /// <summary>Records every call made on the interface it stands in for.</summary>
    public class Recorder : DispatchProxy
    {
        /// <summary>
        /// Filled from whatever thread calls the proxy, hence the concurrent queue; tests read it
        /// while the listener may still be writing.
        /// </summary>
        public ConcurrentQueue<(string Method, object[] Args)> Calls { get; set; } = new();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Enqueue((targetMethod.Name, args));
            // Void and reference-typed methods get null, while value-typed ones get a default
            // instance (0 for an int), so a caller never has to unbox a null.
            return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void)
                ? Activator.CreateInstance(targetMethod.ReturnType)
                : null;
        }
    }

    private sealed class Factory : ITsfLivePublisherFactory
    {
        public ITsfLivePublisher Publisher { get; } = DispatchProxy.Create<ITsfLivePublisher, Recorder>();

        /// <summary>
        /// Always the same recorder, so calls made through any publisher the listener creates end
        /// up in one queue.
        /// </summary>
        public ITsfLivePublisher CreateFor() => Publisher;

        /// <summary>
        /// Does nothing, so the recorder and its recorded calls outlive a dispose by the listener.
        /// </summary>
        public void Dispose(ITsfLivePublisher tsfLivePublisher)
        {
        }
    }

    private readonly EventAggregator _events = new();
    private readonly Factory _factory = new();
    private readonly ITransportTime _time = DispatchProxy.Create<ITransportTime, Recorder>();

    // Prism holds its subscribers weakly: the listener is kept here, as the program's container keeps its singleton.
    private readonly MessageListener _listener;

    public MessageListenerTests()
    {
        // Each test gets a fresh aggregator, fresh recorders and a fresh listener, because xUnit
        // builds a new instance of the class per test.
        _listener = new MessageListener(_events) { TsfLivePublisherFactory = _factory, TransportTime = _time };
    }

    /// <summary>
    /// DispatchProxy.Create returns an instance of a generated subclass of Recorder, so this cast
    /// reaches its Calls.
    /// </summary>
    private ConcurrentQueue<(string Method, object[] Args)> Published => ((Recorder)(object)_factory.Publisher).Calls;

    private (string Method, object[] Args)[] WaitFor(string method, int count)
    {
        // Polls at most 100 times, 50 ms apart, which is about five seconds; on timeout it returns
        // whatever is there and the caller's count assertions fail.
        for (var i = 0; i < 100 && Published.Count(c => c.Method == method) < count; i++)
        {
            Thread.Sleep(50);
        }

        return Published.Where(c => c.Method == method).ToArray();
    }

    [Fact]
    public void A_scoreboard_screen_is_published_as_segment_progress_numbered_by_repetition()
    {
        var screen = _events.GetEvent<ScoreboardScreenPublishEvent>();

        screen.Publish(new ScoreboardScreenPublishEventArgs { SegmentId = 7, Type = ScoreboardScreenType.WarmupGroup, WarmupGroup = 2 });
        // Waiting between publishes keeps the three screens in order, and the repetition numbers
        // depend on that order.
        WaitFor("PublishSegmentProgressScoreboardScreen", 1);
        screen.Publish(new ScoreboardScreenPublishEventArgs { SegmentId = 7, Type = ScoreboardScreenType.WarmupGroup, WarmupGroup = 3 });
        WaitFor("PublishSegmentProgressScoreboardScreen", 2);
        screen.Publish(new ScoreboardScreenPublishEventArgs { SegmentId = 7, Type = ScoreboardScreenType.Judges });
        var calls = WaitFor("PublishSegmentProgressScoreboardScreen", 3);

        Assert.Equal(3, calls.Length);
        // The arguments are the segment id, the screen name in upper snake case, a count of
        // earlier publications of the same screen type (0, then 1 for the two warmup groups) and
        // the warmup group as text.
        Assert.Equal(new object[] { 7, "WARMUP_GROUP", 0, "2" }, calls[0].Args);
        Assert.Equal(new object[] { 7, "WARMUP_GROUP", 1, "3" }, calls[1].Args);
        // A different screen type starts its own count at 0, and a screen with no warmup group
        // sends an empty string.
        Assert.Equal(new object[] { 7, "JUDGES", 0, "" }, calls[2].Args);
    }

    [Fact]
    public void An_unknown_scoreboard_screen_publishes_nothing()
    {
        _events.GetEvent<ScoreboardScreenPublishEvent>().Publish(new ScoreboardScreenPublishEventArgs { SegmentId = 7, Type = ScoreboardScreenType.None });

        // An absence can't be polled for, so the test waits a fixed time before checking that
        // nothing was queued.
        Thread.Sleep(300);
        Assert.Empty(Published);
    }

    [Fact]
    public void A_stopped_performance_clock_of_the_focused_competitor_publishes_the_finished_race_info()
    {
        _events.GetEvent<ResultChanged>().Publish(new ResultInformation { Result = ResultType.CurrentSkaterChanged, CompetitorResultId = 42, SegmentId = 7 });
        // The skater change shows up as the listener's GetParticipantId call; waiting for it makes
        // 42 the focused competitor before the clock stops.
        WaitFor("GetParticipantId", 1);

        _events.GetEvent<ClockChanged>().Publish(new ClockInformation
        {
            ClockType = ClockType.RunPerformance,
            IsRunning = false,
            RunningTimeSpan = TimeSpan.FromSeconds(161)
        });
        var raceInfo = WaitFor("PublishRaceInfo", 1);

        // The stopped clock's running time of 161 s is passed as a nullable TimeSpan, together
        // with the focused id 42 and the Performance status.
        Assert.Equal(new object[] { 42, ScheduleStatus.Performance, (TimeSpan?)TimeSpan.FromSeconds(161) }, raceInfo.Single().Args);
        // The transport time gets exactly one call for the clock change, and it is PublishTime.
        Assert.Equal("PublishTime", ((Recorder)(object)_time).Calls.Single().Method);
        var tv = WaitFor("PublishTvCommandWithRsc", 1);
        // Only the second argument, the TV scene, is checked.
        Assert.Equal(TvGraphicSceen.Clock, tv.Single().Args[1]);
    }

    [Fact]
    public void A_running_clock_only_publishes_the_time()
    {
        _events.GetEvent<ResultChanged>().Publish(new ResultInformation { Result = ResultType.CurrentSkaterChanged, CompetitorResultId = 42, SegmentId = 7 });
        WaitFor("GetParticipantId", 1);

        _events.GetEvent<ClockChanged>().Publish(new ClockInformation { ClockType = ClockType.RunPerformance, IsRunning = true });

        Thread.Sleep(300);
        // A running clock leaves out the race info but still makes one call on the transport time.
        Assert.DoesNotContain(Published, c => c.Method == "PublishRaceInfo");
        Assert.Single(((Recorder)(object)_time).Calls);
    }
}
