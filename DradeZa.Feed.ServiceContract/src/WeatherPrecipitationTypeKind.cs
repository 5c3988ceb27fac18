/*
 * Names precipitation kinds, rain or snow; UNDEFINED is 0, the default value.
 */
namespace DradeZa.Feed.ServiceContract
{
    public enum WeatherPrecipitationTypeKind
    {
        UNDEFINED = 0,
        RAIN = 1,
        SNOW = 2,
    }
}
