/*
 * SignalR hub that loads and saves a competitor's statistic. It resolves the competitor the same
 * way as the performance-details hub. Reads roll back and return an empty Statistic when nothing
 * is found. Saves either attach a newly mapped statistic or map onto the existing one, then
 * commit.
 */
using System;
using System.Linq;
using AutoMapper;
using ServiceContracts.Settings;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Statistic;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.People
{
	[AuthorizeClients(Clients = "FullAccess")]
	public class StatisticHub : Hub, IStatistic
	{
		public IMapper Mapper { get; set; }
		public ISessionManager SessionManager { get; set; }

		#region Implementation of IStatistic

		public GetStatisticResponse GetStatistic(GetStatisticRequest request)
		{
			Statistic statistic;

			using (var session = SessionManager.GetSession())
			using (var transaction = session.BeginTransaction())
			{
				var competitor = GetCompetitor(request.CompetitorType, request.Identifier, session);
				// Example: identifier 0 gives a null competitor, so a new, empty Statistic is
				// mapped and returned.
				statistic = competitor?.Statistic ?? new Statistic();
				// Rollback keeps the read side-effect free and drops any Single created during
				// resolution.
				transaction.Rollback();
			}
			return new GetStatisticResponse { Statistic = Mapper.Map<StatisticDto>(statistic) };
		}

		public GetStatisticResponse SaveStatistic(SaveStatisticRequest request)
		{
			using (var session = SessionManager.GetSession())
			using (var transaction = session.BeginTransaction())
			{
				var competitor = GetCompetitor(request.CompetitorType, request.Identifier, session);

				if (competitor == null)
				{
					transaction.Rollback();
					return new GetStatisticResponse();
				}
				if (competitor.Statistic == null)
				{
					// A new statistic needs its back-reference to the competitor. The null check
					// covers a mapping that yields no object.
					competitor.Statistic = Mapper.Map<Statistic>(request.Statistic);
					if (competitor.Statistic != null)
					{
						competitor.Statistic.Competitor = competitor;
					}
				}
				else
				{
					// Mapping onto the existing instance updates it in place instead of replacing
					// the persisted object.
					Mapper.Map(request.Statistic, competitor.Statistic);
				}
				session.SaveOrUpdate(competitor);
				transaction.Commit();
			}
			// The response echoes the request's DTO rather than the stored state.
			return new GetStatisticResponse { Statistic = request.Statistic };
		}

		#endregion

		/// <summary>
		/// Same rules as in the performance-details hub: id 0 or a missing person gives null, and a
		/// person without a Single gets one saved in this session.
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
