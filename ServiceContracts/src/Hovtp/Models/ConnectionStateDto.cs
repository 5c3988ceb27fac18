/*
 * Pairs a client Guid with its ConnectionState value.
 */
using System;

namespace ServiceContracts.Hovtp.Models
{
    public class ConnectionStateDto
    {
        public Guid Id { get; set; }
        public ConnectionState ConnectionState { get; set; }
    }
}
