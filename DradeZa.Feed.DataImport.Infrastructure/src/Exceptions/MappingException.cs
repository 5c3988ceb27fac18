/*
 * Exception carrying one mapping error message; ExceptionCollector creates one for each Add call.
 */
using System;

namespace DradeZa.Feed.DataImport.Infrastructure.Exceptions
{
    public class MappingException : Exception
    {
        public MappingException(string message) : base(message)
        {
        }
    }
}
