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

    /// <summary>
    /// A freezable collection, so that its behaviours get the owner's inheritance context and
    /// their bindings find the owner's DataContext.
    /// </summary>
    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (sender, args) =>
            {
                foreach (Behavior item in args.OldItems ?? new Behavior[0])
                    item.Detach();
                foreach (Behavior item in args.NewItems ?? new Behavior[0])
                {
                    if (Owner != null)
                        item.Attach(Owner);
                }
            };
        }

        internal DependencyObject Owner { get; set; }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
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
