/*
 * Asks for the connection state of the client with this Guid.
 */
using System;

namespace ServiceContracts.Hovtp
{
    public class GetConnectionStateRequest
    {
        public Guid Id { get; set; }
    }
}
