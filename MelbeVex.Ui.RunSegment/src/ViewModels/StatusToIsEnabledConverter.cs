/*
 * Decides whether a run-segment action button is enabled from three bound values: the action, the
 * segment status and a finished flag. It is also a markup extension, so XAML can use it inline.
 * Any unexpected value count or type gives false. The decision itself is a fixed list of allowed
 * status and action pairs.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using ServiceContracts.RunPerformance;

namespace MelbeVex.Ui.RunSegment.ViewModels {
  public class StatusToIsEnabledConverter : MarkupExtension, IMultiValueConverter {
    /// <summary>
    /// Cached converter returned by ProvideValue.
    /// </summary>
    private StatusToIsEnabledConverter _instance;

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
      // Any binding with a count other than three disables the button.
      if (values.Length != 3) {
        return false;
      }

      // The as-casts yield null for values of another type, and CalculateButtonStatus turns a null
      // into false.
      var action = values[0] as RunSegmentActions?;
      var status = values[1] as RunSegmentStatus?;
      // The third value must be a bool; null or another type disables the button.
      var isFinished = values[2] as bool?;
      if (!isFinished.HasValue) {
        return false;
      }

      return CalculateButtonStatus(status, action, isFinished.Value);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
      // One-way only; converting back is not supported.
      throw new NotSupportedException();
    }

    public override object ProvideValue(IServiceProvider serviceProvider) {
      // Creates the converter on first use and returns the same one afterwards.
      return _instance ?? (_instance = new StatusToIsEnabledConverter());
    }

    /// <summary>
    /// Any pair not listed returns false; for example, Started with Pause gives false, while Paused
    /// with Restart gives true.
    /// </summary>
    private static bool CalculateButtonStatus(RunSegmentStatus? status, RunSegmentActions? action, bool isFinished) {
      // Null is always disabled
      if (!status.HasValue || !action.HasValue) {
        return false;
      }

      // Beginn always visible
      if (action == RunSegmentActions.StartSegment)
      {
        return true;
      }

      // No active Segment
      if (status == RunSegmentStatus.NotSet && action == RunSegmentActions.FinishSegment) {
        return true;
      }

      // With no status set, FinishSegment and Pause are allowed as well as StartSegment.
      if (status == RunSegmentStatus.NotSet && action == RunSegmentActions.Pause) {
        return true;
      }

      // Warmup started
      if (status == RunSegmentStatus.Warmup && action == RunSegmentActions.Restart) {
        return true;
      }

      if (status == RunSegmentStatus.Warmup && action == RunSegmentActions.FinishSegment) {
        return true;
      }

      // Start pressed
      if (status == RunSegmentStatus.Started && action == RunSegmentActions.DetaySetsLeft) {
        return true;
      }

      // Start pressed
      if (status == RunSegmentStatus.Started && action == RunSegmentActions.FinishSegment) {
        return true;
      }

      // Timer paused
      if (status == RunSegmentStatus.Paused && action == RunSegmentActions.Restart) {
        return true;
      }

      if (status == RunSegmentStatus.Paused && action == RunSegmentActions.FinishSegment) {
        return true;
      }

      if (status == RunSegmentStatus.Paused && action == RunSegmentActions.DetaySetsLeft) {
        return true;
      }

      // StartFocusJudgesDetails is enabled only while the segment is paused.
      if (status == RunSegmentStatus.Paused && action == RunSegmentActions.StartFocusJudgesDetails) {
        return true;
      }

      //Überzeit
      if (status == RunSegmentStatus.LateTime && action == RunSegmentActions.Pause) {
        return true;
      }

      //Abgeräumt ausstehend
      if (status == RunSegmentStatus.Finished && action == RunSegmentActions.Pause) {
        return true;
      }

      if (status == RunSegmentStatus.Finished && action == RunSegmentActions.Verify) {
        return true;
      }

      // A scheduled segment only allows Pause, besides StartSegment.
      if (status == RunSegmentStatus.Scheduled && action == RunSegmentActions.Pause) {
        return true;
      }

      // Every combination not matched above, including any status with Verify other than Finished,
      // disables the button.
      return false;
    }
  }
}
