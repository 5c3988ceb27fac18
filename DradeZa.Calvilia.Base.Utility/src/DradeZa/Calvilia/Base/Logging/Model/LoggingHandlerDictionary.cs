using System.Collections.Generic;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Calvilia.Base.Logging.Model
{
    /// <summary>
    /// Extra handlers of a logging manager, keyed by handler name. A handler can be added under
    /// its own name with <see cref="Add(THandler)"/>.
    /// </summary>
    public class LoggingHandlerDictionary<THandler> : Dictionary<string, THandler>
        where THandler : ILoggingHandler
    {
        public void Add(THandler handler)
        {
            Add(handler.Name, handler);
        }
    }
}
