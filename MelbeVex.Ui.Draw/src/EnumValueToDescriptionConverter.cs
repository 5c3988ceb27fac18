using System;
using System.Globalization;
using System.Windows.Data;
using MelbeVex.Ui.Infrastructure.BasicComponents;

namespace MelbeVex.Ui.Draw
{
    /// <summary>
    /// Turns a value of EnumType into its display text: the Description attribute, else the member
    /// name split at capitals. Null and values that are not of EnumType give null.
    /// </summary>
    public class EnumValueToDescriptionConverter : IValueConverter
    {
        public Type EnumType { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || EnumType == null || !Enum.IsDefined(EnumType, value))
            {
                return null;
            }

            return ((Enum)Enum.ToObject(EnumType, value)).Description();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
