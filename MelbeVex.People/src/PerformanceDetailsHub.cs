/*
 * SignalR hub that reads and saves a competitor's planned elements, element groups and music for
 * the short and free programs. Both public methods open one NHibernate session and transaction and
 * resolve the competitor through GetCompetitor. GetGroups only reads and then rolls back.
 * SavePlannedElements first runs the element lists through the converter, then replaces planned
 * elements, music titles and short-music rhythms, and commits. The injected Mapper,
 * PlannedElementsConverter and SessionManager are dereferenced without checks, so they must be set
 * before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using AutoMapper;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.PerformanceDetails;
using ServiceContracts.Settings;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;
using PlannedElement = MelbeVex.Infrastructure.DomainModel.Athletes.PlannedElement;
using Rhythm = MelbeVex.Infrastructure.DomainModel.Performance.Rhythm;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.People
{
	[AuthorizeClients(Clients = "FullAccess")]
	public partial class PerformanceDetailsHub : Hub, IPlannedElements
	{
		public IMapper Mapper { get; set; }
		public IPlannedElementsConverter PlannedElementsConverter { get; set; }
		public ISessionManager SessionManager { get; set; }

		/// <summary>
		/// Collects the distinct groups used by the competitor's short elements, free elements and
		/// music. The HashSets remove duplicates only as far as the DTO types define equality.
		/// </summary>
		public GetElementGroupsResponse GetGroups(GetElementGroupsRequest request)
		{
			// Starting with empty lists means an unknown competitor or an identifier of 0 yields
			// empty lists, not nulls.
			var response = new GetElementGroupsResponse {ElementGroupsShort = new List<ElementGroupDto>(), ElementGroupsFree = new List<ElementGroupDto>(), MusicGroups = new List<MusicGroupDto>()};

			using (var session = SessionManager.GetSession())
			using (var transaction = session.BeginTransaction())
			{
				var competitor = GetCompetitor(request.CompetitorType, request.Identifier, session);

				if (competitor != null)
				{
					var shortGroups = new HashSet<ElementGroupDto>();
					var freeGroups = new HashSet<ElementGroupDto>();
					var musicGroups = new HashSet<MusicGroupDto>();

					foreach (var element in competitor.PlannedElementsShort)
					{
						if (element.ElementGroup != null)
						{
							shortGroups.Add(Mapper.Map<ElementGroupDto>(element.ElementGroup.Value));
						}
					}
					response.ElementGroupsShort = shortGroups.ToList();

					foreach (var element in competitor.PlannedElementsFree)
					{
						if (element.ElementGroup != null)
						{
							freeGroups.Add(Mapper.Map<ElementGroupDto>(element.ElementGroup.Value));
						}
					}
					response.ElementGroupsFree = freeGroups.ToList();

					foreach (var music in competitor.MusicCollection)
					{
						// Music adds its group only if it has a performer, a title or at least one
						// rhythm, so blank music entries are skipped.
						if (!String.IsNullOrEmpty(music.Interpret) || !String.IsNullOrEmpty(music.Title) || music.Rhythms.Count > 0)
						{
							musicGroups.Add(Mapper.Map<MusicGroupDto>(music.MusicGroup));
						}
					}
					response.MusicGroups = musicGroups.ToList();
				}
				// Nothing is saved here. This also discards any Single that GetCompetitor created
				// while resolving a person.
				transaction.Rollback();
			}
			return response;
		}

		/// <summary>
		/// The returned response is built from the checked request, not reloaded from the database.
		/// </summary>
		public GetPerformanceDetailsResponse SavePlannedElements(SavePerformanceDetailsRequest request)
		{
			var groupShort = Mapper.Map<ElementGroup>(request.GroupShort);
			var groupFree = Mapper.Map<ElementGroup>(request.GroupFree);
			var groupMusic = Mapper.Map<MusicGroup>(request.GroupMusic);

			// check number of allowed repeated elements
			request.PlannedElementsShort = PlannedElementsConverter.CheckElements(groupShort, request.PlannedElementsShort);
			request.PlannedElementsFree = PlannedElementsConverter.CheckElements(groupFree, request.PlannedElementsFree);

			using (var session = SessionManager.GetSession())
			using (var transaction = session.BeginTransaction())
			{
				var competitor = GetCompetitor(request.CompetitorType, request.Identifier, session);

				if (competitor == null)
				{
					transaction.Rollback();
					return new GetPerformanceDetailsResponse();
				}
				competitor.CreateShortPlannedElements(groupShort, request.PlannedElementsShort?.Select(element => Mapper.Map<PlannedElement>(element)).ToList());
				competitor.CreateFreePlannedElements(groupFree, request.PlannedElementsFree?.Select(element => Mapper.Map<PlannedElement>(element)).ToList());

				// Short and free music both receive the same group, taken from GroupMusic.
				var shortMusic = competitor.CreateShortMusic(groupMusic);
				shortMusic.Title = request.MusicShort;

				var freeMusic = competitor.CreateFreeMusic(groupMusic);
				freeMusic.Title = request.MusicFree;

				// delete short music rhythms
				foreach (var rhythm in shortMusic.Rhythms)
				{
					session.Delete(rhythm);
				}
				// Saving and flushing with an empty set sends the deletions to the database before
				// any new rhythm is attached.
				shortMusic.Rhythms = new HashSet<Rhythm>();
				session.SaveOrUpdate(competitor);
				session.Flush();

				// save/add short music rhythms
				if (request.Rhythms != null)
				{
					// Only the short music gets rhythms; rhythms of the free music are left as
					// they are. Each rhythm points back to shortMusic.
					foreach (var rhythmDto in request.Rhythms)
					{
						var newShortMusicRhythm = new Rhythm
							                          {
								                          RhythmType = Mapper.Map<RhythmType>(rhythmDto.Rhythm),
								                          Musical = rhythmDto.Musical,
								                          Music = shortMusic
							                          };
						shortMusic.Rhythms.Add(newShortMusicRhythm);
					}
				}
				session.SaveOrUpdate(competitor);
				transaction.Commit();
			}
			return new GetPerformanceDetailsResponse
				       {
					       PlannedElementsShort = PlannedElementsConverter.CreateFromElements(groupShort, request.PlannedElementsShort),
					       PlannedElementsFree = PlannedElementsConverter.CreateFromElements(groupFree, request.PlannedElementsFree),
					       MusicFree = request.MusicFree,
					       MusicShort = request.MusicShort,
					       GroupShort = request.GroupShort,
					       GroupFree = request.GroupFree,
					       GroupMusic = request.GroupMusic,
					       Rhythms = request.Rhythms
				       };
		}

		/// <summary>
		/// Returns null for id 0 or a missing person. Non-person types load a Competitor by id. For
		/// a person, the existing Single is returned, or a new Single is built from the person and
		/// saved in the current session, so it persists only if the transaction commits.
		/// </summary>
		private static Competitor GetCompetitor(CompetitorType type, int id, NHibernate.ISession session)
		{
			if (id == 0)
			{
				return null;
			}
			if (type != CompetitorType.Person)
			{
				return session.Get<Competitor>(id);
			}
			var person = session.Get<Person>(id);

			if (person == null)
			{
				return null;
			}
			if (person.Single != null)
			{
				return person.Single;
			}
			var single = new Single(person);
			session.Save(single);
			return person.Single;
		}
	}
}
