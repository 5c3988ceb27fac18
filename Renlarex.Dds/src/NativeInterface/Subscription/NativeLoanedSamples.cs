using System;
using System.Runtime.CompilerServices;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using ReturnCode = Renlarex.Dds.NativeInterface.Helpers.ReturnCode;
namespace Renlarex.Dds.NativeInterface.Subscription {
    /// <summary>
    /// Points to a DDS_SampleInfoSeq (and corresponding data buffer) that
    /// represent loaned data and info pairs.
    /// </summary>
    /// <typeparam name="T">C# type of data in the loaned buffer</typeparam>
    internal sealed class NativeLoanedSamples<T> {
        private readonly ManagedSampleProvider dataProvider;
        internal DDS_SampleInfoSeq infoSeq;
        /// <summary>
        /// The number of elements in this array.
        /// If it is 0, then the members of this objects are content-free.
        /// </summary>
        internal int count;
        /// <summary>
        /// Native buffer of pointers to the data elements that correspond to infoSeq.
        /// </summary>
        internal IntPtr dataBuffer = IntPtr.Zero;
        internal NativeLoanedSamples(ManagedSampleProvider dataProvider) {
            this.dataProvider = dataProvider;
            DDS_SampleInfoSeq.initialize(out infoSeq);
        }

        /// <summary>
        /// Reads the index-th pointer from the native pointer buffer; index is not range-checked
        /// here, so it must be below count.
        /// </summary>
        internal unsafe T GetDataAt(int index) {
            // Each slot of dataBuffer holds a pointer to one native sample, not the sample itself.
            var dataPointer = ((IntPtr*) dataBuffer)[index];
            // The provider turns the native pointer into a managed object, which is then cast to
            // T; a provider for another type makes this cast throw.
            return (T) dataProvider(dataPointer);
        }

        internal unsafe IntPtr GetDataPtrAt(int index) {
            var dataPointer = ((IntPtr*) dataBuffer)[index];
            return dataPointer;
        }

        /// <summary>
        /// Returns a reference into the native info sequence, so writes through it change the
        /// loaned info and the reference is only usable while the loan is held.
        /// </summary>
        internal unsafe ref DDS_SampleInfo GetInfoAt(int index) {
            var info = DDS_SampleInfoSeq.get_reference(infoSeq, index);
            return ref *((DDS_SampleInfo*) info);
        }

        /** Indicates whether this sample contains actual data */
        internal bool IsValidDataAt(int index) {
            // Samples without valid data carry only info such as an instance state change, so
            // GetDataAt should not be read for them.
            return GlobalHelpers.FromNative(GetInfoAt(index).valid_data);
        }
    }
}
