/*
 * Marker exception type that adds no members beyond those inherited from Exception.
 */
using System;

namespace DradeZa.Feed.DataImport.Infrastructure.Exceptions
{
    public class TooManyImportersFoundException : Exception
    {
    }
}
