/*
 * Domain exception types that the exception handlers turn into error codes by type, so most carry
 * nothing beyond the type. Fourteen take no arguments and rely on the base default message, while
 * the rest accept a message. The watcher exception also stores its watched path in Exception.Data,
 * which HubExceptionFilter forwards to hub clients.
 */
using System;

namespace MelbeVex.Infrastructure.Exception
{
    [Serializable]
    public class AddPersonToCoupleCategoryException : System.Exception
    {
        public AddPersonToCoupleCategoryException(string message)
            : base(message)
        {
        }
    }

    public class CompetitorResultAlreadyLocked : System.Exception
    {
    }

    public class CompetitorResultNotFoundException : System.Exception
    {
    }

    public class DtConfigException : System.Exception
    {
    }

    /// <summary>
    /// Derives straight from Exception, not from DtConfigException, so ResolveErrorCode finds its
    /// own entry, E0016, rather than the DtConfig code.
    /// </summary>
    public class DtConfigNonTeamCompetitionException : System.Exception
    {
    }

    public class EntryCanNotBeDeletedException : System.Exception
    {
    }

    public class EntryDoesNotMatchException : System.Exception
    {
    }

    public class EntryParticipationDoesNotMatch : System.Exception
    {
    }

    public class EntryWithdrawnCanNotBeSetException : System.Exception
    {
    }

    public class ListToolStarterWatcherException : System.Exception
    {
        /// <summary>
        /// The second argument becomes the message, and the watched path is stored in Data under
        /// WatchPath for HubExceptionFilter to forward.
        /// </summary>
        public ListToolStarterWatcherException(string watchPath, string processIsNull)
            : base(processIsNull)
        {
            Data.Add("WatchPath", watchPath);
        }

        /// <summary>
        /// Keeps the base default message and records only the path in Data.
        /// </summary>
        public ListToolStarterWatcherException(string watchingPath)
        {
            Data.Add("WatchPath", watchingPath);
        }
    }

    [Serializable]
    public class PrinterNotFoundException : System.Exception
    {
        public PrinterNotFoundException(string message)
            : base(message)
        {
        }
    }

    public class PrintPathException : System.Exception
    {
        public PrintPathException(string message)
            : base(message)
        {
        }
    }

    public class PrintSystemVariableException : System.Exception
    {
    }

    public class SaveCategoryException : System.Exception
    {
        public SaveCategoryException(string message)
            : base(message)
        {
        }
    }

    public class SaveCoupleContainOnlyOneManAndOneWomanException : System.Exception
    {
    }

    [Serializable]
    public class SaveCoupleMissingManOrWomanOrBothException : System.Exception
    {
    }

    [Serializable]
    public class SaveCoupleSamePersonInBothRolesException : System.Exception
    {
    }

    public class SaveSegmentException : System.Exception
    {
    }

    public class SegmentNotFoundException : System.Exception
    {
    }

    [Serializable]
    public class SkatingArchiveException : System.Exception
    {
        public SkatingArchiveException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Derives from InvalidOperationException, but its own table entry makes ResolveErrorCode
    /// return E0015 before any base type is checked.
    /// </summary>
    public class StartListWithSameNumbers : InvalidOperationException
    {
        public StartListWithSameNumbers(string message) : base(message)
        {
        }
    }
}
