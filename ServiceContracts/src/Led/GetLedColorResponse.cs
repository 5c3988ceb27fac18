/*
 * Returns one System.Drawing.Color as the LED color.
 */
using System.Drawing;

namespace ServiceContracts.Led
{
    public class GetLedColorResponse
    {
        public Color LedColor { get; set; }
    }
}
