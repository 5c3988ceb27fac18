using System;
using System.Reflection;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;
using DradeZa.Feed.Infrastructure.Exceptions;
using DradeZa.Feed.Publisher.Api;
using Feed.Tests.TimingScoringFeed;
using Xunit;

namespace Feed.Tests.PublisherApi;

/// <summary>
/// The publisher API (DradeZa.Feed.Publisher.Api) hands out publisher managers only once the feed
/// is initialized; these are its refusals (the initialized feed runs in the backend's
/// timing-and-scoring feed test).
/// </summary>
public class PublisherTests
{
    private static Publisher CreatePublisher() =>
        new Publisher(new LoggingManager(), DispatchProxy.Create<IMetricsLogger, MessageListenerTests.Recorder>());

    [Fact]
    public void A_publisher_manager_is_refused_before_the_feed_is_initialized()
    {
        var publisher = CreatePublisher();

        Assert.Throws<FeedNotInitializedException>(() => publisher.GetPublisherManager());
        Assert.Throws<FeedNotInitializedException>(() => publisher.GetPublisherManager("Results"));
    }

    [Fact]
    public void The_feed_is_not_initialized_without_a_participant_configuration()
    {
        var publisher = CreatePublisher();

        Assert.ThrowsAny<ArgumentException>(() => publisher.InitFeed(null));
        Assert.False(publisher.Initialized);
    }
}
