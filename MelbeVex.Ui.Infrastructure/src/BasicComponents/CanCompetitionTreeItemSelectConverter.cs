using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    /// <summary>
    /// A markup extension, so XAML can use it inline without a resource entry.
    /// </summary>
    public class CanCompetitionTreeItemSelectConverter : MarkupExtension, IMultiValueConverter
    {
        private CanCompetitionTreeItemSelectConverter _instance;

        /// <inheritdoc />
        /// <summary>
        ///     Calculates if the CompetitionTreeSelection item is selectable
        /// </summary>
        /// <param name="values">
        ///     [zero] - The default tree item types per currently loaded context
        ///     [one] - The selectable tree item types
        ///     [two] - Currently evaluated competition item
        /// </param>
        /// <param name="targetType">Type to cast it to - not used at the moment.</param>
        /// <param name="parameter">Parameter - currently not used.</param>
        /// <param name="culture">CultureInfo of selection.</param>
        /// <returns>True if item is selectable, otherwise false.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Check, if the Multibinding is already ready.
            if ((values.Length > 0 && values[0] == DependencyProperty.UnsetValue)
                || (values.Length > 1 && values[1] == DependencyProperty.UnsetValue))
            {
                // Returns null rather than a bool while the first or second binding has not produced
                // a value yet.
                return null;
            }

            // Check for context overload
            // For example: Context is set to segment but we want to select a competition item
            // (Users can still click on the item but clicking won't do anything!)
            var allowedTreeItems = (CompetitionTreeSelectionSpecifier)values[0];
            // values[0] is checked for ordinary items and segments. values[1] is checked only for
            // team competitions and team categories.
            var defaultTreeItems = (CompetitionTreeSelectionSpecifier)values[1];
            object item = values[2];

            // Assume true on lowest level
            var assumedResult = true;

            // All is only true if context is all - return true instantly
            if (allowedTreeItems == CompetitionTreeSelectionSpecifier.All)
            {
                // All short-circuits before any type check, so even team items are selectable.
                return true;
            }

            // Determine item types.
            if (item is CompetitionDto dto)
            {
                // Team competitions are judged against values[1] instead of values[0].
                assumedResult = dto.IsTeamCompetition
                                    ? defaultTreeItems.HasFlag(CompetitionTreeSelectionSpecifier.Competition)
                                    : allowedTreeItems.HasFlag(CompetitionTreeSelectionSpecifier.Competition);
            }
            else if (item is CategoryDto categoryDto)
            {
                // If we have a team category, use the circuit type, otherwise use classic logic with sub discipline
                assumedResult = categoryDto.ParentEventType == ParentEventType.TeamEvent
                                    ? defaultTreeItems.HasFlag(CompetitionTreeSelectionSpecifier.Category)
                                    : allowedTreeItems.HasFlag(CompetitionTreeSelectionSpecifier.Category);
            }
            else if (item is SegmentDto)
            {
                // Segments have no team branch and always use values[0].
                assumedResult = allowedTreeItems.HasFlag(CompetitionTreeSelectionSpecifier.Segment);
            }

            // Any other item type, or a null item, stays selectable.
            return assumedResult;
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The converter holds no state, so one instance per extension object is reused for
            // every binding.
            return _instance ?? (_instance = new CanCompetitionTreeItemSelectConverter());
        }
    }
}
