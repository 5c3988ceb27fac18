/*
 * Keeps transport samples keyed by their DDS instance handle in the _instances dictionary and
 * exposes them as a read-only collection that supports change notification. AddOrUpdate, TryRemove
 * and Clear act on that dictionary, and Count reports its size.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Collections.Concurrent;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal partial class InstanceDictionaryBasedNotifyCollection<TTransportType> : INotifyCollectionChanged, INotifyPropertyChanged, IReadOnlyCollection<TTransportType>
        where TTransportType : IDataTransportType, new()
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Returns true only when the handle was new. Either way the stored and returned value is
        /// the given sample: an existing entry for the handle is overwritten, not merged.
        /// </summary>
        public bool AddOrUpdate(InstanceHandle instanceHandle, TTransportType sample, out TTransportType createdOrUpdated)
        {
            var added = false;
            // The add factory sets the captured flag, so added turns true only on the insert path;
            // the update lambda ignores the old value.
            createdOrUpdated = _instances.AddOrUpdate(instanceHandle,
                handle => { added = true; return sample; },
                (handle, transport) => sample);

            return added;
        }

        /// <summary>
        /// Empties the dictionary without raising CollectionChanged or PropertyChanged in this
        /// method.
        /// </summary>
        public void Clear()
        {
            _instances.Clear();
        }

        /// <summary>
        /// Returns false and sets item to its default when the handle is not present.
        /// </summary>
        public bool TryRemove(InstanceHandle instanceHandle, out TTransportType item)
        {
            return _instances.TryRemove(instanceHandle, out item);
        }

        public int Count
        {
            get { return _instances.Count; }
        }

        /// <summary>
        /// Both explicit enumerator implementations forward to the class's GetEnumerator, so
        /// generic and non-generic enumeration give the same sequence.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Reviewed and ok")]
        IEnumerator<TTransportType> IEnumerable<TTransportType>.GetEnumerator()
        {
            return GetEnumerator();
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Reviewed and ok")]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Reviewed and ok")]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means an unsubscribe that happens between the
            // null check and the call cannot make the call fail.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
