using System.Globalization;

namespace MelbeVex.Ui.Infrastructure.Converters
{
    /// <summary>
    /// Date and time masks and formats of the current culture, for the date editors (the shell
    /// puts this object in the application resources as "DateEditMaskProvider").
    /// </summary>
    public class DateEditMaskProvider : IDateEditMaskProvider
    {
        private static DateTimeFormatInfo Format => CultureInfo.CurrentCulture.DateTimeFormat;

        public string ShortDateMask => Format.ShortDatePattern;

        public string DateTimeMask => Format.ShortDatePattern + " " + Format.ShortTimePattern;

        public string ShortDateDisplayFormat => Format.ShortDatePattern;

        public string LongTimeMask => Format.LongTimePattern;

        public string LongTimeDisplayFormat => Format.LongTimePattern;

        public string LongDateTimeFormatString => Format.ShortDatePattern + " " + Format.LongTimePattern;
    }
}
