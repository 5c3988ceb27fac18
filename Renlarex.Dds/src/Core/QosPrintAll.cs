namespace Renlarex.Dds.Core
{
    using Config;
    using Core.Policy;
    using Domain;
    using NativeInterface.Core;
    using NativeInterface.Generated;
    using Renlarex.Types.Dynamic;
    using Renlarex.Utility;
    using Topics;

    /// <summary>
    /// Indicates that all the QoS parameters should be printed (regardless of whether they
    /// are set to their default value).
    /// </summary>
    /// <seealso cref="QosPrintFormatParams.PrintPolicies"/>
    public sealed class QosPrintAll
    {
        #region Internal

        /// <summary>
        /// The private constructor leaves Value as the only instance, so callers can recognise this
        /// marker by reference.
        /// </summary>
        private QosPrintAll() { }

        /// <summary>
        /// A convenient alias for printing all policies.
        /// </summary>
        public static QosPrintAll Value { get; } = new QosPrintAll();

        #endregion
    }
}
