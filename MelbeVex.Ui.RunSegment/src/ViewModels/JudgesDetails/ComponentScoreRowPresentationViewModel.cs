/*
 * Wraps one component's judge detail as a grid row. ComponentIndex and Name are read through from
 * the detail. Each per-judge decimal score is copied into its own ScorePresentationViewModel,
 * keyed by the same judge key.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Prism.Mvvm;
using ServiceContracts.Publisher.ElementJudgeDetails;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public class ComponentScoreRowPresentationViewModel : BindableBase
    {
        private readonly ComponentJudgeDetail _detail;

        public IDictionary<int, ScorePresentationViewModel> ComponentDetailScores { get; set; }

        public int ComponentIndex
        {
            get { return _detail.ComponentIndex; }
        }

        public string Name
        {
            get { return _detail.Name; }
        }

        public ComponentScoreRowPresentationViewModel(ComponentJudgeDetail detail)
        {
            _detail = detail;

            ComponentDetailScores = new Dictionary<int, ScorePresentationViewModel>();

            // Every cell is created with the Components column type and enabled set to true. The
            // nullable score is passed through as it is.
            foreach (KeyValuePair<int, decimal?> keyValuePair in detail.ComponentDetailScores)
            {
                var newComponentJudgeScore =
                    new ScorePresentationViewModel(keyValuePair.Key, keyValuePair.Value,
                                                   DynamicJudgeColumnType.Components, true);
                ComponentDetailScores.Add(keyValuePair.Key, newComponentJudgeScore);
            }
        }
    }
}
