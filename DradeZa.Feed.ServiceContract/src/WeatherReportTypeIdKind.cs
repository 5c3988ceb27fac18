/*
 * Kinds of weather report: current, live, or forecast by time, day, night or globally; 0 is
 * UNDEFINED.
 */
namespace DradeZa.Feed.ServiceContract
{
    public enum WeatherReportTypeIdKind
    {
        UNDEFINED = 0,
        CURRENT = 1,
        FORECAST_TIME = 2,
        FORECAST_DAY = 3,
        FORECAST_NIGHT = 4,
        FORECAST_GLOBAL = 5,
        LIVE = 6,
    }
}
