/*
 * Keeps the latest sample for each DDS instance handle in a thread-safe dictionary and reports
 * structural changes through the standard collection and property change events. AddOrUpdate
 * raises Add and a Count change only for a new handle. TryRemove raises Remove and Count, and
 * Clear raises Reset and Count. Events are raised on the calling thread after the dictionary has
 * changed. Enumeration yields the stored samples, not the handles.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using Renlarex.Dds.Core;
    using DradeZa.Calvilia.Base.Utility;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// Compares handles with InstanceHandle's own Equals and GetHashCode, so dictionary lookup
    /// follows whatever equality that type defines.
    /// </summary>
    [CLSCompliant(false)]
    public class InstanceHandleComparer : IEqualityComparer<InstanceHandle>
    {
        public bool Equals(InstanceHandle x, InstanceHandle y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(InstanceHandle obj)
        {
            return obj.GetHashCode();
        }
    }

    internal class InstanceDictionaryBasedNotifyCollection<TTransportType> :
        INotifyCollectionChanged,
        INotifyPropertyChanged,
        IReadOnlyCollection<TTransportType>
        where TTransportType : IDataTransportType, new()
    {
        /// <summary>
        /// Maps each instance handle to its most recent sample, so it holds at most one sample per
        /// handle.
        /// </summary>
        private readonly ConcurrentDictionary<InstanceHandle, TTransportType> _internalCollection;

        public InstanceDictionaryBasedNotifyCollection()
        {
            _internalCollection = new ConcurrentDictionary<InstanceHandle, TTransportType>(new InstanceHandleComparer());
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnCollectionChangedEvent(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Stores the sample for a new handle. For a known handle it replaces the stored sample;
        /// older samples were already dropped by the subscriber's sequence-number check. The out
        /// value is the sample stored. The method returns true, and raises events, only when the
        /// handle was new; replacements raise nothing.
        /// </summary>
        public bool AddOrUpdate(InstanceHandle instanceHandle, TTransportType sample, out TTransportType createdOrUpdated)
        {
            var added = false;

            // Only the add factory sets the flag, which is how added tells a new key from a
            // replacement. Both delegates return the incoming sample, so the value handed back is
            // sample either way.
            createdOrUpdated = _internalCollection.AddOrUpdate(instanceHandle, ihandle =>
                {
                    added = true;
                    return sample;
                },
                (ihandle, oldValue) => sample);

            if (added)
            {
                OnCollectionChangedEvent(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, createdOrUpdated));
                OnPropertyChanged(nameof(Count));
            }
            return added;
        }

        public void Clear()
        {
            _internalCollection.Clear();
            // Reset and Count are raised even when the dictionary was already empty.
            OnCollectionChangedEvent(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            OnPropertyChanged(nameof(Count));
        }

        public bool TryRemove(InstanceHandle instanceHandle, out TTransportType item)
        {
            var removed = _internalCollection.TryRemove(instanceHandle, out item);
            // Remove and Count are raised whether or not the handle was found. When it was not
            // found, item is the default value and the event carries that default.
            OnCollectionChangedEvent(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            OnPropertyChanged(nameof(Count));

            return removed;
        }

        public int Count => _internalCollection.Count;

        /// <summary>
        /// ConcurrentDictionary.Values copies the values at the time of the call, so enumeration
        /// sees a snapshot in no particular order and is unaffected by later changes.
        /// </summary>
        IEnumerator<TTransportType> IEnumerable<TTransportType>.GetEnumerator()
        {
            return _internalCollection.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _internalCollection.Values.GetEnumerator();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
