/*
 * A read-only, observable view over _instanceDataReader. Enumerating it turns each stored value
 * into a new transport object through _metadataHelper, using ConvertingEnumerator. Count comes
 * from the reader's key array. Adding or removing a CollectionChanged or PropertyChanged handler
 * is passed to the reader's events, so a subscriber sees whatever the reader raises. The protected
 * On* methods call the reader's handlers but pass this view as the sender.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal partial class InstanceReadOnlyNotifyCollection<TTransportType> : IReadOnlyNotifyCollection<TTransportType>
        where TTransportType : IDataTransportType, new()
    {
        public IEnumerator<TTransportType> GetEnumerator()
        {

            // The conversion happens each time Current is read, so every enumeration yields new
            // objects, and changing them does not affect the reader's stored values.
            return new ConvertingEnumerator<TTransportType, TTransportType>(_instanceDataReader.Values.GetEnumerator(), w => _metadataHelper.GetNewTransportObject(w));
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public int Count
        {
            // Uses the length of the Keys array, so the count reflects the keys at the moment of
            // the call.
            get { return _instanceDataReader.Keys.Length; }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { _instanceDataReader.CollectionChanged += value; }
            remove { _instanceDataReader.CollectionChanged -= value; }
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if(_instanceDataReader.CollectionChanged != null)
                _instanceDataReader.CollectionChanged(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _instanceDataReader.PropertyChanged += value; }
            remove { _instanceDataReader.PropertyChanged -= value; }
        }

        /// <summary>
        /// When called without an argument, CallerMemberName fills in the name of the calling
        /// member, for example the property whose setter called it.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = _instanceDataReader.PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var handler = _instanceDataReader.PropertyChanged;
            if (handler != null) handler(this, propertyChangedEventArgs);
        }
    }
}
