/*
 * Asks the television hub to show the top entries of the segment that is currently open, using the
 * number of entries chosen in the run segment view model.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using ServiceContracts.Publisher;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using ServiceContracts.Televsion;
using MelbeVex.Ui.Infrastructure.Generics;

namespace MelbeVex.Ui.Television.ViewModels.RunSegment
{
    public class TvSendTopXViewModel : MelbeVexViewModelBase
    {
        private readonly IHubProxy _televisionControlHub;

        public TvSendTopXViewModel(IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();

            CommandSendTopX = new DelegateCommand<RunSegmentViewModel>(OnSendTopX);
        }

        public ICommand CommandSendTopX { get; set; }


        /// <summary>
        /// Searches every competition and segment in OfficialsData, treating null collections as
        /// empty. One request is sent, and awaited in turn, for each segment whose Id equals the
        /// current segment's Id. No match sends nothing, and duplicate matches send repeatedly.
        /// </summary>
        private async void OnSendTopX(RunSegmentViewModel viewModel)
        {
            foreach (var c in viewModel.OfficialsData.Competitions ?? Array.Empty<CompetitionItem>())
            foreach (var s in c.Segments ?? Array.Empty<SegmentItem>())
                if (s.Id == viewModel.Segment.Id)
                {
                    // NumberOfEntriesToDisplay is passed through as chosen, for example 10 asks
                    // the screen for the first ten athletes.
                    var request = new TopXDisplayRequest
                    {
                        SegmentId = s.Id,
                        NumberOfEntriesToDisplay = viewModel.NumberOfTopXDisplay
                    };

                    await _televisionControlHub.Invoke("PresentTopXAthletes", request);
                }
        }


    }
}
