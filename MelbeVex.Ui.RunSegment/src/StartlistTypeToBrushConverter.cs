/*
 * Colours start list rows by item type, with the ConverterParameter choosing which brush.
 * "Foreground" gives white text for ice resurfacing and warm-up group items and black otherwise.
 * "Background" gives their theme brushes and transparent for other items. Any other parameter
 * yields transparent. A missing resource comes back as null, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.RunSegment
{
    public class StartlistTypeToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must match exactly, including case; "foreground" falls through to
            // transparent.
            if (parameter is string arguments && arguments.Equals("Foreground"))
            {
                return value switch
                {
                    IceResurfacingItem _ => Application.Current.TryFindResource("FontColorWhiteBrush") as SolidColorBrush,
                    WarmupGroupItem _ => Application.Current.TryFindResource("FontColorWhiteBrush") as SolidColorBrush,
                    _ => Application.Current.TryFindResource("FontColorBlackBrush") as SolidColorBrush,
                };
            }
            else if (parameter is string arguments2 && arguments2.Equals("Background"))
            {
                return value switch
                {
                    IceResurfacingItem _ => Application.Current.TryFindResource("BrushIceResurfacing") as SolidColorBrush,
                    WarmupGroupItem _ => Application.Current.TryFindResource("BrushWarmupGroup") as SolidColorBrush,
                    _ => Brushes.Transparent,
                };
            }

            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
