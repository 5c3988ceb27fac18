/*
 * Exception with a fixed invalid-ODF message that wraps the underlying parse failure.
 */
using System;

namespace DradeZa.Feed.Extensions.Odf.Exceptions
{  
    public class InvalidOdfDataException : Exception
    {
	  public InvalidOdfDataException(Exception innerException)
		 : base("The passed ODF data is invalid and could not be parsed correctly.", innerException) { }
    }
}
