/*
 * Multi-binding converter that decides whether a draw group's active marker shows. The marker is
 * Visible only when the group matches the active draw group name, the entry is not a team, and the
 * segment is a competition segment. In every other case, including unset inputs, it returns
 * Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Draw
{
    public class MarkActiveDrawGroupConverter : MarkupExtension, IMultiValueConverter
    {
        #region Private Fields

        /// <summary>
        /// Static, so every XAML use of this extension shares a single converter.
        /// </summary>
        private static MarkActiveDrawGroupConverter _instance;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Expects five bound values in this order: draw group, active group name, team flag,
        /// segment, title; the last three are cast unchecked.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values[0] == DependencyProperty.UnsetValue)
            {
                return Visibility.Collapsed;
            }
            var drawGroup = (DrawGroupDto)values[0];
            var description = drawGroup.Description();
            if (values[1] == DependencyProperty.UnsetValue)
            {
                return Visibility.Collapsed;

            }
            var activeDrawGroup = (string)values[1];
            var isTeam = (bool)values[2];
            var segment = (SegmentDto)values[3];
            var title = (string)values[4];

            // The All group is compared by the bound title, not by its description. For example,
            // All counts as active when the active name equals the title, while any other group
            // must match its own description.
            var isActive = drawGroup == DrawGroupDto.All
                ? string.Equals(title, activeDrawGroup)
                : string.Equals(description, activeDrawGroup);

            // A null segment makes the comparison false, so the marker collapses.
            return isActive && !isTeam && segment?.SegmentType == SegmentTypeDto.Competition
                ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new MarkActiveDrawGroupConverter());
        }
        #endregion Public Methods
    }
}
