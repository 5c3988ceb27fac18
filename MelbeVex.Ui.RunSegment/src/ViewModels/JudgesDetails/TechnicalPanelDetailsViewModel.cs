/*
 * Keeps a display list of technical-panel element details, rebuilt from each
 * PublishTechnicalPanelChanges push.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Ui.Infrastructure.Interfaces;
using Prism.Mvvm;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public class TechnicalPanelDetailsViewModel : BindableBase
    {
        private IList<ElementDetailModel> _technicalPanelDetails;

        public IList<ElementDetailModel> TechnicalPanelDetails
        {
            get => _technicalPanelDetails;
            private set => SetProperty(ref _technicalPanelDetails, value);
        }

        /// <summary>
        /// No push handler is registered here, so TechnicalPanelDetails stays null.
        /// </summary>
        public TechnicalPanelDetailsViewModel()
        {
        }

        public TechnicalPanelDetailsViewModel(ILiveHandler liveHandler)
        {
            liveHandler.On<TechnicalPanelDetails>("PublishTechnicalPanelChanges", HandleTechnicalPanel);
        }

        /// <summary>
        /// Builds a new list on each push, so SetProperty sees a new reference and raises the
        /// change; null Units yields an empty list.
        /// </summary>
        private void HandleTechnicalPanel(TechnicalPanelDetails obj)
        {
            List<ElementDetailModel> models = new List<ElementDetailModel>();
            if (obj.Units != null)
            {
                foreach (ElementDetail elementDetail in obj.Units)
                {
                    // Uses AutoMapper's static Mapper, which needs an ElementDetail to
                    // ElementDetailModel map configured.
                    ElementDetailModel model = Mapper.Map<ElementDetailModel>(elementDetail);
                    // Converts the zero-based ElementIndex to a one-based label, so index 0 is
                    // shown as 1.
                    model.ShownIndex = elementDetail.ElementIndex + 1;
                    models.Add(model);
                }
            }
            TechnicalPanelDetails = models;
        }
    }
}
