/*
 * Chooses the start list row template by item type: competitors, ice resurfacing breaks and
 * warm-up groups each have their own template, and any other item gets null.
 */
using System.Windows;
using System.Windows.Controls;
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.RunSegment
{
    public class StartlistItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CompetitorTemplate { get; set; }
        public DataTemplate IceResurfacingTemplate { get; set; }
        public DataTemplate WarmupGroupTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return item switch
            {
                CompetitorItem _ => CompetitorTemplate,
                IceResurfacingItem _ => IceResurfacingTemplate,
                WarmupGroupItem _ => WarmupGroupTemplate,
                _ => null
            };
        }
    }
}
