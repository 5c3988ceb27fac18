using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models.NIC_Filter;
using DradeZa.Feed.Services.Internal.QueryExecutionDetails;
using Feed.Tests.TimingScoringFeed;
using Xunit;

namespace Feed.Tests.FeedServices;

/// <summary>
/// The feed's internal services (DradeZa.Feed.Services) that the publisher API builds on: the
/// query observer of the data subscriptions and the NIC filter. They are internal, so they are
/// built by reflection; their log is a recorder.
/// </summary>
public class FeedServicesTests
{
    private static readonly ILoggingApplicationHandler Logger = DispatchProxy.Create<ILoggingApplicationHandler, MessageListenerTests.Recorder>();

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
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Rank)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    [Fact]
    public void A_query_result_follows_a_sample_whose_property_starts_or_stops_matching()
    {
        var skater = new Skater { Rank = 5 };
        var list = Activator.CreateInstance(ServicesType("IndexedLinq.ObservedSampleList`1").MakeGenericType(typeof(Skater)), new object[] { new[] { skater } });
        var source = Activator.CreateInstance(ServicesType("IndexedLinq.ObservingSampleIndexSet`1").MakeGenericType(typeof(Skater)), list, null, new ExecutionPlanBuilder());
        Expression<Func<Skater, bool>> onPodium = s => s.Rank <= 3;
        var observer = Activator.CreateInstance(ServicesType("DataObserving.QueryObserver`1").MakeGenericType(typeof(Skater)), source, onPodium, Logger);
        IEnumerable<Skater> Result() => (IEnumerable<Skater>)observer.GetType().GetProperty("ResultSet").GetValue(observer);

        Assert.Empty(Result());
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

        var addresses = filter.GetFilteredNIC(new[] { "10.0.0.1", "192.168.1.1", "10.0.0.2", "10.0.0.3" }, NIC_FilterKind.IP_V4);

        Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, addresses);
    }
}
