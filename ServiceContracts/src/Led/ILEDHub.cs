/*
 * LED control: reads and saves the COM connection settings and the LED color, and switches the LED
 * on or off.
 */
namespace ServiceContracts.Led
{
    public interface ILedHub
    {
        ComConnectionResponse GetComConnectionSettings(Request request);

        GetLedColorResponse GetLedColor(Request request);

        ComConnectionResponse SaveComConnectionSettings(ComConnectionRequest request);

        Response SaveLedColor(SaveLedColorRequest request);

        Response SwitchOffLed(Request request);

        Response SwitchOnLed(Request request);
    }
}
