/*
 * Picks the segment or competition official template from the item's view model type; any other
 * item gets null, so no template is chosen here.
 */
using System.Windows;
using System.Windows.Controls;
using MelbeVex.Ui.RunSegment.ViewModels.PreSegment;

namespace MelbeVex.Ui.RunSegment
{
    public class OfficialTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CompetitionOfficialTemplate { get; set; }

        public DataTemplate SegmentOfficialTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return item switch
            {
                SegmentOfficialViewModel officialType => SegmentOfficialTemplate,
                CompetitionOfficialViewModel compOfficialType => CompetitionOfficialTemplate,
                _ => null
            };
        }
    }
}
