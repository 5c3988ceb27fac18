/*
 * Exception subclass with no members, so only the implicit parameterless constructor exists.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class InvalidDataContractException : Exception
    {
    }
}
