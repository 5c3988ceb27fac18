using NLog.Targets;

namespace DradeZa.Calvilia.Base.Logging.Model
{
    /// <summary>
    /// A flat file that is archived (rolled) once it grows above <see cref="SizeLimit"/> bytes;
    /// at most <see cref="MaxArchiveFiles"/> archives are kept.
    /// </summary>
    public class LoggingOutputRollingFlatFileConfiguration : LoggingOutputFlatFileConfiguration
    {
        /// <summary>
        /// Size in bytes above which every rolling file is archived. Set once at start-up; it is
        /// read when a handler builds its outputs.
        /// </summary>
        public static long SizeLimit { get; set; } = 10485760;

        public int MaxArchiveFiles { get; set; } = 10;

        public override Target CreateTarget(string handlerName)
        {
            var target = (FileTarget)base.CreateTarget(handlerName);
            target.ArchiveAboveSize = SizeLimit;
            target.MaxArchiveFiles = MaxArchiveFiles;
            return target;
        }
    }
}
