/*
 * Tests that TransportTournamentHierarchy.UpdateTournamentNodes publishes a unit marker when a
 * segment's status moves past the status of its unit already on the bus. The bus proxy returns one
 * fixed unit node for any lookup and collects published markers. The hierarchy uses the real
 * AutoMapper profile and node id generator, a session creator with empty lists and a schedule
 * calculator with empty schedules. Each theory case expects exactly one UNIT marker, whose code
 * matches the new status and whose value is the unit id generated from the segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMapper;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.ServiceContract;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.TimingScoringFeed.Bus;
using MelbeVex.TimingScoringFeed.Helper;
using MelbeVex.TimingScoringFeed.Installer;
using MelbeVex.TimingScoringFeed.Transport;
using Xunit;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;
using ScheduleStatus = MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus;

namespace Feed.Tests.TimingScoringFeed;

/// <summary>
/// A unit already on the feed's bus gets a unit marker when its segment's status moves on. The bus
/// is replaced by a recorder that holds the unit as last published.
/// </summary>
public class TransportTournamentHierarchyTests
{
    /// <summary>Holds one published unit and records the markers published.</summary>
    public class Bus : DispatchProxy
    {
        /// <summary>
        /// Returned for every GetTournamentNodeById call, whatever id is asked for.
        /// </summary>
        public TournamentNode Unit { get; set; }

        public List<Marker> Markers { get; } = new();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            switch (targetMethod.Name)
            {
                // Other members of IBusWrapper fall through and return null.
                case nameof(IBusWrapper.GetTournamentNodeById):
                    return Unit;
                case nameof(IBusWrapper.PublishMarker):
                    Markers.Add((Marker)args[0]);
                    break;
            }

            return null;
        }
    }

    /// <summary>
    /// Creates no sessions or session relations, so only the unit's own status drives the test.
    /// </summary>
    private sealed class NoSessions : ISession
    {
        public IList<TournamentNode> CreateSessionsFor(CompetitionEvent competitionEvent) => new List<TournamentNode>();

        public IList<TournamentNode> CreateSessionsFor(Segment segment) => new List<TournamentNode>();

        public IList<Rel_TournamentNode_TournamentNode> CreateSessionRelationsFor(CompetitionEvent competitionEvent) => new List<Rel_TournamentNode_TournamentNode>();

        public IList<Rel_TournamentNode_TournamentNode> CreateSessionRelationsFor(Segment segment) => new List<Rel_TournamentNode_TournamentNode>();
    }

    /// <summary>
    /// Serves as both factory and calculator: Create returns this same instance, Dispose does
    /// nothing, and each schedule is empty.
    /// </summary>
    private sealed class ScheduleCalc : ISegmentScheduleCalcFactory, ISegmentScheduleCalc
    {
        public ISegmentScheduleCalc Create() => this;

        public void Dispose(ISegmentScheduleCalc calc)
        {
        }

        public SegmentSchedule CreateTimeSchedule(Segment segment) => new SegmentSchedule();

        public SegmentSchedule CreateTimeSchedule(Segment segment, bool setNoTimesCalculatedFlag) => new SegmentSchedule();
    }

    /// <summary>
    /// Two cases: a SCHEDULED unit whose segment is Running gets START, and an UNOFFICIAL unit
    /// whose segment is Official gets OFFICIAL.
    /// </summary>
    [Theory]
    [InlineData(TournamentNodeStatusKind.SCHEDULED, ScheduleStatus.Running, MarkerCodeKind.START)]
    [InlineData(TournamentNodeStatusKind.UNOFFICIAL, ScheduleStatus.Official, MarkerCodeKind.OFFICIAL)]
    public void A_published_unit_whose_segment_moves_on_gets_the_marker_of_its_new_status(TournamentNodeStatusKind published, ScheduleStatus now, MarkerCodeKind expected)
    {
        // The event, category and segment ids (3, 5, 7) feed the generated unit id.
        var category = new Category(new CompetitionEvent { Id = 3 }, Category.Types.Men) { Id = 5 };
        var segment = new Segment(category) { Id = 7, SegmentStatus = now, StartTime = new DateTime(2025, 3, 1, 10, 0, 0) };
        var bus = DispatchProxy.Create<IBusWrapper, Bus>();
        ((Bus)(object)bus).Unit = new TournamentNode { Type = TournamentNodeTypeKind.UNIT, Status = published };
        var hierarchy = new TransportTournamentHierarchy
        {
            BusWrapper = bus,
            Mapper = new MapperConfiguration(cfg => cfg.AddProfile<TsfAutoMapperConfiguration>()).CreateMapper(),
            TournamentNodeIdGenerator = new TournamentNodeIdGenerator(),
            Session = new NoSessions(),
            SegmentScheduleCalcFactory = new ScheduleCalc()
        };

        // A single call must publish the marker.
        hierarchy.UpdateTournamentNodes(segment);

        // Exactly one marker, so no additional markers of other types may be published.
        var marker = Assert.Single(((Bus)(object)bus).Markers);
        Assert.Equal(MarkerTypeKind.UNIT, marker.Type);
        Assert.Equal(expected, marker.Code);
        // The expected value is made by a separate generator from the same segment, so both must
        // build the same unit id.
        Assert.Equal(new TournamentNodeIdGenerator().GetTournamentNodeFrom(segment, TournamentNodeTypeKind.UNIT), marker.Value);
    }
}
