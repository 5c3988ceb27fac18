using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using ServiceContracts.Athletes.PerformanceDetails;

namespace MelbeVex.People
{
	public partial class PerformanceDetailsHub
	{
		/// <summary>
		/// Reads the competitor's planned elements of the requested short and free element groups
		/// and the titles and short music rhythms of the requested music group, in the form
		/// SavePlannedElements returns them. An unknown competitor gives an empty response.
		/// </summary>
		public GetPerformanceDetailsResponse GetPlannedElements(GetPerformanceDetailsRequest request)
		{
			var groupShort = Mapper.Map<ElementGroup>(request.GroupShort);
			var groupFree = Mapper.Map<ElementGroup>(request.GroupFree);
			var groupMusic = Mapper.Map<MusicGroup>(request.GroupMusic);

			using (var session = SessionManager.GetSession())
			using (var transaction = session.BeginTransaction())
			{
				var competitor = GetCompetitor(request.CompetitorType, request.Identifier, session);
				if (competitor == null)
				{
					transaction.Rollback();
					return new GetPerformanceDetailsResponse();
				}

				var shortMusic = competitor.GetShortMusic(groupMusic);
				var freeMusic = competitor.GetFreeMusic(groupMusic);
				var response = new GetPerformanceDetailsResponse
				{
					CompetitorType = request.CompetitorType,
					Identifier = request.Identifier,
					GroupShort = request.GroupShort,
					GroupFree = request.GroupFree,
					GroupMusic = request.GroupMusic,
					// Element numbers, long names and base values are worked out again from the
					// stored abbreviations, as after a save.
					PlannedElementsShort = PlannedElementsConverter.CreateFromElements(groupShort, GetElements(competitor.PlannedElementsShort, groupShort, request.GroupShort)),
					PlannedElementsFree = PlannedElementsConverter.CreateFromElements(groupFree, GetElements(competitor.PlannedElementsFree, groupFree, request.GroupFree)),
					MusicShort = shortMusic?.Title,
					MusicFree = freeMusic?.Title,
					// Rhythms are saved with the short music only.
					Rhythms = shortMusic?.Rhythms.Select(rhythm => new RhythmDto
					{
						Rhythm = Mapper.Map<ServiceContracts.Athletes.PerformanceDetails.Rhythm>(rhythm.RhythmType),
						Musical = rhythm.Musical
					}).ToList() ?? new List<RhythmDto>()
				};

				// Reading may have created the Single of a person (see GetCompetitor); nothing is kept.
				transaction.Rollback();
				return response;
			}
		}

		private static IList<ServiceContracts.Athletes.PerformanceDetails.PlannedElement> GetElements(IEnumerable<Infrastructure.DomainModel.Athletes.PlannedElement> elements, ElementGroup group, ServiceContracts.Settings.ElementGroupDto groupDto)
		{
			return elements.Where(element => element.ElementGroup == group)
			               .Select(element => new ServiceContracts.Athletes.PerformanceDetails.PlannedElement
			               {
				               UnitName = element.UnitName,
				               Transition = element.Transition,
				               ElementGroup = groupDto
			               }).ToList();
		}
	}
}
