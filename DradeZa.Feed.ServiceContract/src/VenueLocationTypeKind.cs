/*
 * Lists kinds of place, from venue through weather point; UNDEFINED is 0, the value an unset field
 * holds.
 */
namespace DradeZa.Feed.ServiceContract
{
    public enum VenueLocationTypeKind
    {
        UNDEFINED = 0,
        VENUE = 1,
        LOCATION = 2,
        POINT = 3,
        COURSE = 4,
        PROFILE = 5,
        CITY = 6,
        CLUSTER = 7,
        REGION = 8,
        WEATHERPOINT = 9,
    }
}
