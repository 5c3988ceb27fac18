/*
 * Two event states; the default value 0 is EventAnnounced.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum EventStatusEnum
    {
        EventAnnounced,
        EventFinished
    }
}
