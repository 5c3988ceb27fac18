/*
 * Sends a medal winner of a competition to the television hub. It is called directly with the
 * medal and competition and is not bound as a command.
 */
using MelbeVex.Ui.Infrastructure.Helpers;
using MelbeVex.Ui.Television.ViewModels.PostSegment.Dtos;
using ServiceContracts.Publisher;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Television.ViewModels.PostSegment
{
    public class TvSendMedalViewModel
    {
        private readonly IHubProxy _televisionControlHub;

        public TvSendMedalViewModel(IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();
        }


        /// <summary>
        /// Returns silently if either argument is null. Otherwise the competition must have at
        /// least one segment, because the segment id is taken from Segments[0].
        /// </summary>
        public async void SendMedalToTv(MedalDto medal, FinalResultsCompetitionItem selectedCompetition)
        {
            if (medal is null || selectedCompetition is null)
            {
                return;
            }

            // Place is cast straight to MedalColor, so each place number maps to the enum member
            // that has the same underlying value.
            var request = new MedalistRequest
            {
                SegmentId = selectedCompetition.Segments[0].Id,
                MedalColor = (MedalColor) medal.Place,
                CompetitorId = medal.CompetitorId,
                FirstName = medal.FirstName,
                LastName = medal.LastName,
                MemberOrganisation = medal.MemberOrganisation,
                SkaterType = medal.SkaterType,
                FullName = medal.FullName,
                ClubName = medal.ClubName
            };

            // The medalist's name, organisation, club and skater type are copied unchanged from
            // the DTO.
            await _televisionControlHub.Invoke("PresentMedalist", request);
        }


    }
}
