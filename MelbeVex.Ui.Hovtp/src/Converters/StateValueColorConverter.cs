/*
 * Converts a bound connection state into a solid brush by parsing the value's string form back
 * into ConnectionState. The class doubles as a XAML markup extension, so it can be written inline
 * in a binding and hands out a converter object.
 */
using ServiceContracts.Hovtp.Models;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace MelbeVex.Ui.Hovtp.Converters
{
    /// <summary>
    /// Maps ConnectionState to a colour: Red disconnected, Green connected, Yellow waiting for the
    /// connection, GreenYellow connection lost.
    /// </summary>
    [ValueConversion(typeof(ConnectionState), typeof(Color))]
    public class StateValueColorConverter : MarkupExtension, IValueConverter
    {
        private StateValueColorConverter _instance;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value skips parsing and falls through as Disconnected, so it shows red.
            ConnectionState connectionState = ConnectionState.Disconnected;

            // Parsing goes through ToString, so the enum value, its member name as text, or a
            // numeric string all parse. Text that matches no member returns gray instead of a
            // brush.
            if (value != null && !Enum.TryParse(value.ToString(), out connectionState))
            {
                return Colors.Gray;
            }

            switch (connectionState)
            {
                case ConnectionState.Disconnected:
                    return new SolidColorBrush(Colors.Red);
                case ConnectionState.Connected:
                    return new SolidColorBrush(Colors.Green);
                case ConnectionState.Waiting:
                    return new SolidColorBrush(Colors.Yellow);
                case ConnectionState.Lost:
                    return new SolidColorBrush(Colors.GreenYellow);
                default:
                    // Reached when parsing succeeds but yields an undefined number, for example
                    // "7", because Enum.TryParse accepts numeric strings outside the named
                    // members.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The incoming value is passed back untouched, so nothing is converted on the way
            // back.
            return value;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Creates a converter on the first call and returns that same object on later calls
            // made on this instance.
            return this._instance ?? (this._instance = new StateValueColorConverter());
        }
    }
}
