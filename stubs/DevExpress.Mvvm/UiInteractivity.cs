// Stand-in for DevExpress.Mvvm.UI.Interactivity: behaviours attached to elements through Interaction.Behaviors.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : Freezable
    {
        private readonly Type associatedType;

        protected Behavior(Type associatedType)
        {
            this.associatedType = associatedType;
        }

        protected DependencyObject AssociatedObject { get; private set; }

        public bool IsAttached => AssociatedObject != null;

        public void Attach(DependencyObject obj)
        {
            if (obj == AssociatedObject)
                return;
            if (AssociatedObject != null)
                throw new InvalidOperationException("This behavior is already attached.");
            if (!associatedType.IsInstanceOfType(obj))
                throw new InvalidOperationException($"This behavior can be attached to {associatedType.Name} only.");
            AssociatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
                return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        internal DependencyObject Owner { get; set; }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            if (Owner != null)
                item.Attach(Owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }
    }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), null);

        public static BehaviorCollection GetBehaviors(DependencyObject d)
        {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection { Owner = d };
                d.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
