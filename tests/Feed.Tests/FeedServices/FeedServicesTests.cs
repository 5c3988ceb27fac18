/*
 * Builds the feed's internal services by reflection and checks three of their behaviours: a query
 * observer whose result follows property changes, the NIC filter's address cap and the
 * meta-channel publisher's default participant configuration. Types are looked up by name in
 * ExecutionPlanBuilder's assembly and created with Activator.CreateInstance; methods, properties
 * and fields are reached through GetMethod, GetProperty and GetField. Logging and exception
 * handlers are DispatchProxy recorders from MessageListenerTests. Skater raises PropertyChanged on
 * every Rank set, which is what the observer reacts to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Configurations;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.NIC_Filter;
using DradeZa.Feed.Services.Internal.QueryExecutionDetails;
using Feed.Tests.TimingScoringFeed;
using Xunit;

namespace Feed.Tests.FeedServices;

/// <summary>
/// The feed's internal services (DradeZa.Feed.Services) that the publisher API builds on: the
/// query observer of the data subscriptions, the NIC filter and the meta-channel publisher. They
/// are internal, so they are built by reflection; their log is a recorder.
/// </summary>
public class FeedServicesTests
{
    /// <summary>
    /// Created once and shared by every test in the class.
    /// </summary>
    private static readonly ILoggingApplicationHandler Logger = DispatchProxy.Create<ILoggingApplicationHandler, MessageListenerTests.Recorder>();

    /// <summary>
    /// The true argument makes an unknown name throw at once instead of returning null.
    /// </summary>
    private static Type ServicesType(string name) => typeof(ExecutionPlanBuilder).Assembly.GetType("DradeZa.Feed.Services.Internal." + name, true);

    public class Skater : IDataTransportType, INotifyPropertyChanged
    {
        private int _rank;

        public int Rank
        {
            get => _rank;
            set
            {
                _rank = value;
                // Raised on every set, even when the value does not change.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Rank)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>A participant config whose nested configuration is not set.</summary>
    public class NoConfiguration : ParticipantConfig, IParticipantConfig
    {
        /// <summary>
        /// Explicit implementation: only code going through IParticipantConfig sees the null
        /// configuration.
        /// </summary>
        IConfiguration IParticipantConfig.Configuration => null;
    }

    [Fact]
    public void A_query_result_follows_a_sample_whose_property_starts_or_stops_matching()
    {
        var skater = new Skater { Rank = 5 };
        // The array is the constructor's single argument, so the list starts holding the one
        // sample.
        var list = Activator.CreateInstance(ServicesType("IndexedLinq.ObservedSampleList`1").MakeGenericType(typeof(Skater)), new object[] { new[] { skater } });
        var source = Activator.CreateInstance(ServicesType("IndexedLinq.ObservingSampleIndexSet`1").MakeGenericType(typeof(Skater)), list, null, new ExecutionPlanBuilder());
        Expression<Func<Skater, bool>> onPodium = s => s.Rank <= 3;
        // The predicate is passed as an expression tree, not a compiled delegate.
        var observer = Activator.CreateInstance(ServicesType("DataObserving.QueryObserver`1").MakeGenericType(typeof(Skater)), source, onPodium, Logger);
        // Reads ResultSet anew on each call, so every assertion sees the current result.
        IEnumerable<Skater> Result() => (IEnumerable<Skater>)observer.GetType().GetProperty("ResultSet").GetValue(observer);

        Assert.Empty(Result());
        // Rank 5 to 2 starts matching Rank <= 3; the later change to 4 stops it matching.
        skater.Rank = 2;
        Assert.Equal(new[] { skater }, Result());
        skater.Rank = 4;
        Assert.Empty(Result());
    }

    [Fact]
    public void The_nic_filter_caps_the_addresses_at_the_configured_maximum()
    {
        var filter = (INIC_FilterService)Activator.CreateInstance(ServicesType("NIC_Filter.NIC_FilterService"), Logger);
        filter.Initialize(new NicFilterConfig { IpV4NicFilter = new[] { "10.*" }, MaxAddresses = 2 });

        // Three addresses match "10.*" and the cap of 2 keeps the first two in input order.
        var addresses = filter.GetFilteredNIC(new[] { "10.0.0.1", "192.168.1.1", "10.0.0.2", "10.0.0.3" }, NIC_FilterKind.IP_V4);

        Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, addresses);
    }

    [Fact]
    public void A_participant_config_without_a_nested_configuration_publishes_the_default_participant_configuration()
    {
        using var handler = (IDisposable)Activator.CreateInstance(ServicesType("MetaChannelHandler"), new LoggingManager(), DispatchProxy.Create<IExceptionHandler, MessageListenerTests.Recorder>(), Activator.CreateInstance(ServicesType("DdsNetworkSettingsFactory")));
        handler.GetType().GetMethod("Initialize", new[] { typeof(string) }).Invoke(handler, new object[] { "meta" });
        var type = ServicesType("MetaChannelPublisher");
        using var publisher = (IDisposable)Activator.CreateInstance(type, handler);
        type.GetMethod("Initialize").Invoke(publisher, new object[] { null, new NoConfiguration { Event = Event.Parse("WOLG22"), Sport = Sport.Parse("SKT") } });
        // A DispatchProxy can't be the handler (it drops PublisherExist's constraint), so the real
        // one makes the publishers and the configuration's publisher is then swapped for a recorder.
        var configurations = DispatchProxy.Create<IDataPublisher<IDataTransportType>, MessageListenerTests.Recorder>();
        // The private field is replaced after Initialize has made the real publishers and before
        // Start publishes.
        type.GetField("_metaConfigTopicPublisher", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(publisher, configurations);

        type.GetMethod("Start").Invoke(publisher, null);

        // Single also requires that exactly one publish went through the recorder.
        var published = (ParticipantConfiguration)((MessageListenerTests.Recorder)(object)configurations).Calls.Single().Args[0];
        Assert.Equal((-1, "Anonymous Participant"), (published.DomainId, published.ParticipantName));
    }
}
