/*
 * SignalR server hub that adds no methods beyond those inherited from Hub.
 */
using Microsoft.AspNet.SignalR;

namespace ServiceContracts.Publisher
{
    public class AnnouncerHub : Hub
    {
    }
}
