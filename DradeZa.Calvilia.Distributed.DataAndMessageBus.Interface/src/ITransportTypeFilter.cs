namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// A generic interface to support filter conditions on DataSamples of templatized data readers
    /// </summary>
    /// <typeparam name="TTransport">The type of the data sample (typically corresponding to the type of the underlying Publisher/Subscriber)</typeparam>
    public interface ITransportTypeFilter<TTransport>
        where TTransport : IDataTransportType
    {
        /// <summary>
        /// Converts the data filtered by this instance of <see cref="ITransportTypeFilter{TTransport}"/> into its transport representation.
        /// </summary>
        /// <returns>An instance of <typeparamref name="TTransport"/> to be transported.</returns>
        TTransport ToTransport();
    }
}
