/*
 * Abstract base for file-transfer exceptions; subclasses must supply a message through the
 * protected constructor.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public abstract class FileTransferException : Exception
    {
        protected FileTransferException(string message)
            : base(message)
        {
        }
    }
}
