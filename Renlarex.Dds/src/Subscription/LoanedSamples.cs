/*
 * Wraps one batch of samples loaned by a native data reader and exposes it as LoanedSample pairs
 * of data and info, by index, or as valid data only. Every accessor reads straight from the native
 * batch. Dispose hands the whole batch back through ReturnLoan on the reader that issued it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Renlarex.Dds.NativeInterface.Subscription;

namespace Renlarex.Dds.Subscription {
    public sealed class LoanedSamples<T> : IEnumerable<LoanedSample<T>>, IDisposable {
        readonly NativeLoanedSamples<T> nativeSamples;

        /// <summary>
        /// The reader is kept so that Dispose returns the loan to the same reader the batch came
        /// from.
        /// </summary>
        internal LoanedSamples(NativeDataReader reader, NativeLoanedSamples<T> nativeSamples) {
            DataReader = reader;
            this.nativeSamples = nativeSamples;
        }

        /// <summary>
        /// Lazily builds one LoanedSample per position, pairing the data at i with the info at i
        /// passed by reference.
        /// </summary>
        public IEnumerator<LoanedSample<T>> GetEnumerator() {
            for (int i = 0; i < nativeSamples.count; ++i) {
                yield return new LoanedSample<T>(nativeSamples.GetDataAt(i), ref nativeSamples.GetInfoAt(i));
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose() {
            DataReader.ReturnLoan(nativeSamples);
        }

        public int Count => nativeSamples.count;

        public IEnumerable<T> ValidData() {
            return new ValidDataSamples { NativeSamples = nativeSamples };
        }

        internal NativeDataReader DataReader { get; }

        /// <summary>
        /// The index is unsigned, so only the upper bound is checked: with Count 3, index 2 returns
        /// the last sample and index 3 throws.
        /// </summary>
        public LoanedSample<T> this[uint index] {
            get {
                if (index >= Count) {
                    throw new IndexOutOfRangeException("LoanedSamples index");
                }
                return new LoanedSample<T>(nativeSamples.GetDataAt((int)index), ref nativeSamples.GetInfoAt((int)index));
            }
        }

        /// <summary>
        /// Unlike the indexer, this also throws when the sample at the index has no valid data.
        /// </summary>
        public T GetDataAt(int index) {
            if (index >= Count) {
                throw new IndexOutOfRangeException("LoanedSamples index");
            }
            if (!nativeSamples.IsValidDataAt(index)) {
                throw new InvalidOperationException("Not valid data");
            }
            return nativeSamples.GetDataAt(index);
        }

        /// <summary>
        /// Yields only positions where IsValidDataAt is true: with valid flags [true, false, true]
        /// it yields the data at 0 and 2.
        /// </summary>
        private class ValidDataSamples : IEnumerable<T> {
            public NativeLoanedSamples<T> NativeSamples { get; set; }

            public IEnumerator<T> GetEnumerator() {
                for (int i = 0; i < NativeSamples.count; ++i) {
                    if (NativeSamples.IsValidDataAt(i)) {
                        yield return NativeSamples.GetDataAt(i);
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
