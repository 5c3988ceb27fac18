/*
 * Chooses a background brush for a run segment action button from a three-value binding of action,
 * segment status and a finished flag. Convert unpacks the values, and CalculateColor applies fixed
 * rules in order. The button for the current step gets BrushRunSegmentButtonCurrent, steps allowed
 * next get BrushRunSegmentButtonNext, and everything else gets BackgroundBlueBrush. As a markup
 * extension it can be used inline in XAML, where ProvideValue hands out a cached converter.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels
{
    using MelbeVex.Ui.Infrastructure.Events;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Markup;

    using ServiceContracts.RunPerformance;

    public class StatusToBackgroundConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Created on the first ProvideValue call and returned for every later call on the same
        /// extension object.
        /// </summary>
        private StatusToBackgroundConverter _instance;

        /// <summary>
        /// Get a converted value for use in binding
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that does not supply exactly three values falls back to the default blue
            // brush.
            if (values.Length != 3)
            {
                return Application.Current.TryFindResource("BackgroundBlueBrush") as SolidColorBrush;
            }

            // The as casts give null when a value is not of the expected enum type, such as while
            // a binding is still unset, and CalculateColor treats that null as the blue default.
            var action = values[0] as RunSegmentActions?;
            var status = values[1] as RunSegmentStatus?;
            // Only a boxed true counts as finished; null or any non-bool value is false.
            var isFinished = values[2] is bool finished && finished;

            return CalculateColor(status, action, isFinished);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Conversion is one way; a two-way binding would throw here.
            throw new NotSupportedException();
        }

        #region MarkupExtension implementation
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new StatusToBackgroundConverter());
        }

        #endregion MarkupExtension implementation
        #region Private Methods

        private static SolidColorBrush CalculateColor(RunSegmentStatus? status, RunSegmentActions? action, bool isFinished)
        {
            if (status == null || action == null)
            {
                return Application.Current.TryFindResource("BackgroundBlueBrush") as SolidColorBrush;
            }

            // Once the segment is finished, every button except DownloadResults is shown in blue.
            if (isFinished && action != RunSegmentActions.DownloadResults)
            {
                return Application.Current.TryFindResource("BackgroundBlueBrush") as SolidColorBrush;
            }

            //until now the state machine wasn't ready. These states indicates that is not able to send further actions.
            if (isFinished && status == RunSegmentStatus.SkateOff && action == RunSegmentActions.DownloadResults)
            {
                return Application.Current.TryFindResource("BrushRunSegmentButtonNext") as SolidColorBrush;
            }

            // Pairs where the action matches the current status. This check runs before the next
            // list, so pairs that appear in both, such as StartListConfirmed with Start and
            // SkateOff with Publish, get the Current brush. Example: status Start with action End
            // gives Current.
            if ((status == RunSegmentStatus.StartListConfirmed && action == RunSegmentActions.Start) ||
                (status == RunSegmentStatus.Start && action == RunSegmentActions.End) ||
                (status == RunSegmentStatus.End && action == RunSegmentActions.Validate) ||
                (status == RunSegmentStatus.Validation && action == RunSegmentActions.Approve) ||
                (status == RunSegmentStatus.SkateOff && action == RunSegmentActions.Publish))
            {
                return Application.Current.TryFindResource("BrushRunSegmentButtonCurrent") as SolidColorBrush;
            }

            // Pairs marking actions reachable from the current status. For example, status Start
            // with action Validate gives Next, while status End with action Publish matches
            // nothing and falls to blue.
            if ((status == RunSegmentStatus.Unknown && action == RunSegmentActions.Start) ||
                (status == RunSegmentStatus.Unknown && action == RunSegmentActions.Publish) ||
                (status == RunSegmentStatus.StartListConfirmed && action == RunSegmentActions.End) ||
                (status == RunSegmentStatus.StartListConfirmed && action == RunSegmentActions.Start) ||
                (status == RunSegmentStatus.Start && action == RunSegmentActions.Validate) ||
                (status == RunSegmentStatus.Start && action == RunSegmentActions.Start) ||
                (status == RunSegmentStatus.End && action == RunSegmentActions.End) ||
                (status == RunSegmentStatus.End && action == RunSegmentActions.Start) ||
                (status == RunSegmentStatus.End && action == RunSegmentActions.Validate) ||
                (status == RunSegmentStatus.End && action == RunSegmentActions.Approve) ||
                (status == RunSegmentStatus.Validation && action == RunSegmentActions.Publish) ||
                (status == RunSegmentStatus.SkateOff && action == RunSegmentActions.EndWarmup) ||
                (status == RunSegmentStatus.SkateOff && action == RunSegmentActions.Publish) ||
                (status == RunSegmentStatus.SkateOff && action == RunSegmentActions.DownloadResults) ||
                (status == RunSegmentStatus.StartListChanged && action == RunSegmentActions.Publish))
            {
                return Application.Current.TryFindResource("BrushRunSegmentButtonNext") as SolidColorBrush;
            }

            // Also reached when the segment is finished and the action is DownloadResults but the
            // status is not SkateOff.
            return Application.Current.TryFindResource("BackgroundBlueBrush") as SolidColorBrush;
        }
        #endregion Private Methods
    }
}
