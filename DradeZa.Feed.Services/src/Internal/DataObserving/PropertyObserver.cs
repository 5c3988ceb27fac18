/*
 * Relays PropertyChanged from one wrapped object, but only for property names added to its list.
 * Each relayed event is raised again on a thread-pool thread, with this observer as the sender. If
 * the object's runtime type has a public instance event named NestedPropertyChanged, the same
 * handler is added to it through reflection. Dispose removes both handlers, disposes the object if
 * it is IDisposable, and sets Item to null.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Services.Internal.IndexedLinq;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using EnsureThat;

namespace DradeZa.Feed.Services.Internal.DataObserving
{
    internal class PropertyObserver<T> : IPropertyObserver<T>
        where T : class, INotifyPropertyChanged
    {
        #region Fields

        private readonly IList<string> _propertiesToObserve;
        /// <summary>
        /// One stored delegate is used to add and to remove the reflected handler, so removal finds
        /// the handler that was added.
        /// </summary>
        private readonly PropertyChangedEventHandler _propertyChangedDelegate;
        private EventInfo _nestedPropertyChanged;

        #endregion

        #region Ctor

        public PropertyObserver(T item)
        {
            Ensure.That(item).IsNotNull();

            this.Item = item;

            this._propertiesToObserve = new List<string>();

            this.Item.PropertyChanged += this.ItemOnPropertyChanged;

            this._propertyChangedDelegate = this.ItemOnPropertyChanged;
            // AnalyseType must run before attaching, because it fills _nestedPropertyChanged; the
            // attach call does nothing when no such event was found.
            this.AnalyseType();
            this.AttacheNestedPropertyChanged(this._nestedPropertyChanged);
        }

        #endregion

        #region Private methods

        private void AttacheNestedPropertyChanged(EventInfo eventInfo)
        {
            if (eventInfo == null)
            {
                return;
            }

            // The reflected event's handler type must accept a PropertyChangedEventHandler,
            // otherwise AddEventHandler throws inside the constructor.
            eventInfo.AddEventHandler(this.Item, this._propertyChangedDelegate);
        }

        private void DetachNestedPropertyChanged(EventInfo eventInfo)
        {
            if (eventInfo == null)
            {
                return;
            }

            eventInfo.RemoveEventHandler(this.Item, this._propertyChangedDelegate);
        }

        private void AnalyseType()
        {
            this._nestedPropertyChanged = this.Item.GetType().GetEvent("NestedPropertyChanged", BindingFlags.Public | BindingFlags.Instance);
        }

        #endregion

        #region Public methods

        public void AddPropertyToObserve(string propertyName)
        {
            // Duplicate names are ignored, so each name is in the list at most once and a change
            // is relayed once.
            if (!this._propertiesToObserve.Contains(propertyName))
                this._propertiesToObserve.Add(propertyName);
        }

        public void AddPropertyToObserve<TProperty>(Expression<Func<T, TProperty>> propertyExpression)
        {
            var propertyName = propertyExpression.GetMemberName();

            this.AddPropertyToObserve(propertyName);
        }

        #endregion

        #region IDataSubscription

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChangeAsync(object args)
        {
            this.PropertyChanged?.Invoke(this, (PropertyChangedEventArgs)args);
        }

        #endregion

        private void ItemOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Names not in the list are dropped; an empty list, as after Dispose, relays nothing.
            if (this._propertiesToObserve.Contains(e.PropertyName))
            {
                // Queuing on the thread pool means subscribers run on another thread, and two
                // quick changes may reach them in either order.
                ThreadPool.QueueUserWorkItem(this.RaisePropertyChangeAsync, e);
            }
        }

        public T Item { get; private set; }

        #region IDisposable

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The list is cleared before the handlers are removed, so a change that arrives
                // during disposal is no longer relayed.
                this._propertiesToObserve.Clear();

                this.Item.PropertyChanged -= this.ItemOnPropertyChanged;

                this.DetachNestedPropertyChanged(this._nestedPropertyChanged);

                (this.Item as IDisposable)?.Dispose();

                // Item becomes null here, so any later use of Item, including another Dispose
                // call, throws.
                this.Item = null;
            }
        }

        #endregion
    }

}
