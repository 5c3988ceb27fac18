/*
 * Returns one ConnectionStateDto holding a client Guid and its state.
 */
using ServiceContracts.Hovtp.Models;

namespace ServiceContracts.Hovtp
{
    public class GetConnectionStateResponse
    {
        public ConnectionStateDto ConnectionStateDto { get; set; }
    }
}
