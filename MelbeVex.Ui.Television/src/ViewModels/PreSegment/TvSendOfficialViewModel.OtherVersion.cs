/*
 * Command handler that finds the president of the jury among a pre-segment view model's officials
 * and presents that official on television.
 */
using Prism.Commands;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Infrastructure.Generics;
using System.Linq;
using System.Windows.Input;

namespace MelbeVex.Ui.Television.ViewModels.PreSegment
{
    public class TvSendOfficialViewModel : MelbeVexViewModelBase
    {
        private readonly IHubProxy _televisionControlHub;

        public TvSendOfficialViewModel(IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();

            CommandPresentOfficial = new DelegateCommand<PreSegmentViewModel>(OnPresentOfficial);
        }

        public ICommand CommandPresentOfficial { get; set; }
        /// <summary>
        /// Expects the PreSegmentViewModel as the command parameter.
        /// </summary>
        private async void OnPresentOfficial(PreSegmentViewModel viewModel)
        {
            // Matches the role with an exact, case-sensitive string comparison and takes only the
            // first match. If no official matches, nothing is sent.
            var officialResults = viewModel.Officials.FirstOrDefault(official => official.Role == "PresidentOfTheJury");

            if (officialResults != null)
            {

                // FullName joins the first and last name with one space, for example first name
                // "A" and last name "B" give "A B". The club, role and member organisation are
                // passed through unchanged.
                var request = new PresentOfficialsRequest
                {
                    Official = new OfficialDto
                    {
                        Club = officialResults.ClubName,
                        FullName = officialResults.FirstName + " " + officialResults.LastName,
                        Role = officialResults.Role,
                        MemberOrganisation = officialResults.MemberOrganisation
                    }
                };

                await _televisionControlHub.Invoke("PresentOfficial", request);
            }
        }
    }
}
