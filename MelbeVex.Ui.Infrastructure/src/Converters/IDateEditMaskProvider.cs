/*
 * Contract supplying the mask and display-format strings that date and time edit controls use for
 * input and display.
 */
namespace MelbeVex.Ui.Infrastructure.Converters
{
    public interface IDateEditMaskProvider
    {
        string ShortDateMask {get;}

        string DateTimeMask { get; }

        string ShortDateDisplayFormat { get; }

        string LongTimeMask {get;}

        string LongTimeDisplayFormat {get;}

        string LongDateTimeFormatString { get; }
    }
}
