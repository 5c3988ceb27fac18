using NLog.Targets;

namespace DradeZa.Calvilia.Base.Logging.Model
{
    /// <summary>
    /// One output of a logging handler. Each handler turns its outputs into NLog targets of its
    /// own log factory.
    /// </summary>
    public abstract class LoggingOutputConfiguration
    {
        /// <summary>
        /// The line layout shared by all outputs: time, level, handler name, message and, when
        /// present, the exception on the following lines.
        /// </summary>
        public const string DefaultLayout =
            "${longdate}|${level:uppercase=true}|${logger}|${message}${onexception:${newline}${exception:format=tostring}}";

        public string Layout { get; set; } = DefaultLayout;

        /// <summary>
        /// Creates the target that writes this output for the handler named handlerName.
        /// </summary>
        public abstract Target CreateTarget(string handlerName);
    }
}
