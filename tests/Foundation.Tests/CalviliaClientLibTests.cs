/*
 * Checks edge cases of indexed collections that follow an observable collection and the key
 * property of its items, of an observable over collection changes, and of a Combine operator over
 * two streams. Keyed raises PropertyChanged on every set of Key, even when the value is the same,
 * and that event is what makes the indexes react to key changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reactive.Subjects;
using DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.IndexedCollection;
using DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.ReactiveExtensions;
using Xunit;

namespace Foundation.Tests
{
    /// <summary>
    /// DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib: the indexed collections and
    /// the observables over collections and streams.
    /// </summary>
    public class CalviliaClientLibTests
    {
        private sealed class Keyed : INotifyPropertyChanged
        {
            private int _key;

            public event PropertyChangedEventHandler PropertyChanged;

            public int Key
            {
                get => _key;
                set
                {
                    _key = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Key)));
                }
            }
        }

        [Fact]
        public void FieldsIndexedCollection_ItemClearedFromTheCollection_StaysOutOfTheIndexWhenItsKeyChanges()
        {
            var item = new Keyed { Key = 1 };
            var collection = new ObservableCollection<Keyed> { item };
            var index = new FieldsIndexedCollection<int, Keyed, ObservableCollection<Keyed>>(collection, x => x.Key, nameof(Keyed.Key));

            // After Clear, the index must also stop listening to the removed item, or the key
            // change below would add it back.
            collection.Clear();
            item.Key = 2;

            Assert.Empty(index);
        }

        [Fact]
        public void PrimaryKeyIndexedCollection_KeyChangedOntoATakenKey_IsIndexedAgainOnTheNextKeyChange()
        {
            var item = new Keyed { Key = 1 };
            var collection = new ObservableCollection<Keyed> { item, new Keyed { Key = 2 } };
            var index = new PrimaryKeyIndexedCollection<int, Keyed, ObservableCollection<Keyed>>(collection, x => x.Key, nameof(Keyed.Key));

            // The setter stores 2 before raising the event, so the exception comes out of the
            // index's handler through the assignment while another item holds key 2.
            Assert.Throws<InvalidOperationException>(() => item.Key = 2);
            // This change moves the item onto a free key, and the index then finds it under 3.
            item.Key = 3;

            Assert.True(index.TryGetValue(3, out var found));
            Assert.Same(item, found);
        }

        [Fact]
        public void NotifyCollectionChangedObservable_Disposed_CollectionCanStillBeChanged()
        {
            var collection = new ObservableCollection<string>();
            var observable = new NotifyCollectionChangedObservable<string, ObservableCollection<string>>(collection);

            // Disposing only detaches the observable; later changes to the collection go through
            // without it.
            observable.Dispose();
            collection.Add("a");

            Assert.Single(collection);
        }

        [Fact]
        public void Combine_SourceError_ReachesTheSubscriber()
        {
            var first = new Subject<int>();
            var second = new Subject<int>();
            Exception received = null;
            // Both key selectors are identity and the combiner adds the values; only the error
            // handler matters here.
            first.Combine(second, x => x, x => x, (a, b) => a + b).Subscribe(_ => { }, e => received = e);
            var error = new InvalidOperationException("source failed");

            first.OnError(error);

            // The error arrives as the same instance, not wrapped.
            Assert.Same(error, received);
        }
    }
}
