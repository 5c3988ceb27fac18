/*
 * Collects a data writer's resource limits in settable properties so they can be adjusted and
 * turned back into a DataWriterResourceLimits. The public constructor copies all seventeen values
 * from an existing policy. Callers change the ones they need, and Build passes the builder to the
 * DataWriterResourceLimits constructor to produce the result. Values are stored exactly as given,
 * with no range or ordering checks in this class.
 */
namespace Renlarex.Dds.Core.Policy
{
public sealed class DataWriterResourceLimitsBuilder
{
    // --- Constructors: --------------------------------------------

    public DataWriterResourceLimitsBuilder(DataWriterResourceLimits data)
    {
        // A null data throws NullReferenceException on this first read, before any property is
        // assigned.
        this.InitialConcurrentBlockingThreads = data.InitialConcurrentBlockingThreads;
        this.MaxConcurrentBlockingThreads = data.MaxConcurrentBlockingThreads;
        this.MaxRemoteReaderFilters = data.MaxRemoteReaderFilters;
        this.InitialBatches = data.InitialBatches;
        this.MaxBatches = data.MaxBatches;
        // CookieMaxLength is copied even though its property is internal, so a value set inside
        // the assembly survives a round trip from policy to builder and back.
        this.CookieMaxLength = data.CookieMaxLength;
        this.InstanceReplacement = data.InstanceReplacement;
        this.ReplaceEmptyInstances = data.ReplaceEmptyInstances;
        this.AutoregisterInstances = data.AutoregisterInstances;
        this.InitialVirtualWriters = data.InitialVirtualWriters;
        this.MaxVirtualWriters = data.MaxVirtualWriters;
        this.MaxRemoteReaders = data.MaxRemoteReaders;
        this.MaxAppAckRemoteReaders = data.MaxAppAckRemoteReaders;
        this.InitialActiveTopicQueries = data.InitialActiveTopicQueries;
        this.MaxActiveTopicQueries = data.MaxActiveTopicQueries;
        this.WriterLoanedSampleAllocation = data.WriterLoanedSampleAllocation;
        this.InitializeWriterLoanedSample = data.InitializeWriterLoanedSample;
    }

    /// <summary>
    /// This internal form sets nothing, which leaves the counts at zero, the flags false and the
    /// other properties at their type defaults.
    /// </summary>
    internal DataWriterResourceLimitsBuilder()
    {
    }

    // --- InitialConcurrentBlockingThreads: ------------------------

    public int InitialConcurrentBlockingThreads
    {
        // Like the other Initial and Max pairs, this setter accepts any int. For example,
        // InitialConcurrentBlockingThreads = 10 with MaxConcurrentBlockingThreads = 4 is stored
        // unchanged by this class.
        get;

        set;
    }

    // --- MaxConcurrentBlockingThreads: ----------------------------

    public int MaxConcurrentBlockingThreads
    {
        get;

        set;
    }

    // --- MaxRemoteReaderFilters: ----------------------------------

    public int MaxRemoteReaderFilters
    {
        get;

        set;
    }

    // --- InitialBatches: ------------------------------------------

    public int InitialBatches
    {
        get;

        set;
    }

    // --- MaxBatches: ----------------------------------------------

    public int MaxBatches
    {
        get;

        set;
    }

    // --- CookieMaxLength: -----------------------------------------

    internal int CookieMaxLength
    {
        // The accessors are internal, so code outside the assembly can neither read nor change
        // this limit through the builder; it only carries what the source policy held.
        get;

        set;
    }

    // --- InstanceReplacement: -------------------------------------

    public InstanceReplacementKind InstanceReplacement
    {
        get;

        set;
    }

    // --- ReplaceEmptyInstances: -----------------------------------

    public bool ReplaceEmptyInstances
    {
        get;

        set;
    }

    // --- AutoregisterInstances: -----------------------------------

    public bool AutoregisterInstances
    {
        get;

        set;
    }

    // --- InitialVirtualWriters: -----------------------------------

    public int InitialVirtualWriters
    {
        get;

        set;
    }

    // --- MaxVirtualWriters: ---------------------------------------

    public int MaxVirtualWriters
    {
        get;

        set;
    }

    // --- MaxRemoteReaders: ----------------------------------------

    public int MaxRemoteReaders
    {
        get;

        set;
    }

    // --- MaxAppAckRemoteReaders: ----------------------------------

    public int MaxAppAckRemoteReaders
    {
        get;

        set;
    }

    // --- InitialActiveTopicQueries: ---------------------------------

    public int InitialActiveTopicQueries
    {
        get;

        set;
    }

    // --- MaxActiveTopicQueries: -------------------------------------

    public int MaxActiveTopicQueries
    {
        get;

        set;
    }

    // --- WriterLoanedSampleAllocation: ----------------------------

    public AllocationSettings WriterLoanedSampleAllocation
    {
        get;

        set;
    }

    // --- InitializeWriterLoanedSample: ----------------------------

    public bool InitializeWriterLoanedSample
    {
        get;

        set;
    }

    // --- Build: ---------------------------------------------------

    public DataWriterResourceLimits Build()
    {
        // Each call constructs a new DataWriterResourceLimits from this builder. Nothing in this
        // class stops Build being called more than once.
        return new DataWriterResourceLimits(this);
    }
}

}
