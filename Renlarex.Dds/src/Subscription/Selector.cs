/*
 * Fluent builders that collect read or take criteria: a state mask, a sample limit, an instance or
 * next-instance handle, and a read condition. Take and Read pass the builder to the reader's
 * ReadOrTake with true or false. SelectorBase holds the shared criteria, and the untyped and typed
 * variants differ only in reader type and result element type.
 */
using Omg.Dds.Subscription;
using Renlarex.Dds.Core;

namespace Renlarex.Dds.Subscription {
    public class SelectorBase {
        /// <summary>
        /// One stored handle serves both Instance and NextInstance, and isNextInstance decides
        /// which of the two reports it.
        /// </summary>
        internal InstanceHandle instanceHandle = InstanceHandle.Nil;
        internal bool isNextInstance;

        /// <summary>
        /// Defaults are any state, MaxSamples -1, no instance and no condition.
        /// </summary>
        public DataState State { get; set; } = DataState.Any;
        public int MaxSamples { get; set; } = -1;

        /// <summary>
        /// Setting Instance clears the flag and setting NextInstance sets it, so the last one set
        /// wins and the other reads Nil: after Instance = g then NextInstance = h, Instance is Nil
        /// and NextInstance is h.
        /// </summary>
        public InstanceHandle Instance {
            get => !isNextInstance ? instanceHandle : InstanceHandle.Nil;
            set {
                isNextInstance = false;
                instanceHandle = value;
            }
        }
        public InstanceHandle NextInstance {
            get => isNextInstance ? instanceHandle : InstanceHandle.Nil;
            set {
                isNextInstance = true;
                instanceHandle = value;
            }
        }
        public ReadCondition Condition { get; set; }
    }

    public class SelectorUntyped : SelectorBase {
        internal SelectorUntyped(AnyDataReader relatedReader) {
            RelatedReader = relatedReader;
        }

        public AnyDataReader RelatedReader { get; }

        /// <summary>
        /// The boolean chooses take (true) or read (false) in ReadOrTake.
        /// </summary>
        public LoanedSamples<object> Take() => RelatedReader.ReadOrTake(this, true);

        public LoanedSamples<object> Read() => RelatedReader.ReadOrTake(this, false);

        /// <summary>
        /// Each With method sets one criterion and returns this, so calls can be chained before
        /// Read or Take.
        /// </summary>
        public SelectorUntyped WithState(DataState state) {
            State = state;
            return this;
        }

        public SelectorUntyped WithMaxSamples(int maxSamples) {
            MaxSamples = maxSamples;
            return this;
        }

        public SelectorUntyped WithInstance(in InstanceHandle instanceHandle) {
            Instance = instanceHandle;
            return this;
        }

        public SelectorUntyped WithNextInstance(in InstanceHandle instanceHandle) {
            NextInstance = instanceHandle;
            return this;
        }

        public SelectorUntyped WithCondition(ReadCondition condition) {
            Condition = condition;
            return this;
        }
    }

    /// <summary>
    /// Same builder as SelectorUntyped, tied to a typed reader so that results come back as
    /// LoanedSamples&lt;T&gt;.
    /// </summary>
    public class Selector<T> : SelectorBase {
        internal Selector(DataReader<T> relatedReader) {
            RelatedReader = relatedReader;
        }

        public DataReader<T> RelatedReader { get; }

        public Selector<T> WithState(DataState state) {
            State = state;
            return this;
        }

        public Selector<T> WithMaxSamples(int maxSamples) {
            MaxSamples = maxSamples;
            return this;
        }

        public Selector<T> WithInstance(in InstanceHandle instanceHandle) {
            Instance = instanceHandle;
            return this;
        }

        public Selector<T> WithNextInstance(in InstanceHandle instanceHandle) {
            NextInstance = instanceHandle;
            return this;
        }

        public Selector<T> WithCondition(ReadCondition condition) {
            Condition = condition;
            return this;
        }

        public LoanedSamples<T> Take() => RelatedReader.ReadOrTake(this, true);

        public LoanedSamples<T> Read() => RelatedReader.ReadOrTake(this, false);
    }
}
