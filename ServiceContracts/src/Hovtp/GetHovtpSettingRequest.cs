/*
 * Request sharing the response's shape: a list of SettingDto entries.
 */
namespace ServiceContracts.Hovtp
{
    public class GetHovtpSettingRequest : GetHovtpSettingResponse
    {
    }
}
