// Stand-in for the Blend SDK System.Windows.Interactivity assembly: triggers and trigger actions
// attached to a DependencyObject in code.
using System;
using System.Collections.ObjectModel;
using System.Reflection;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Triggers attach themselves and their actions to one object; EventTrigger hooks its source's
    /// named event by reflection and runs the actions.
    /// </summary>
    public abstract class TriggerAction : Freezable
    {
        public DependencyObject AssociatedObject { get; private set; }

        public virtual void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public virtual void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        /// <summary>
        /// Invoke always runs here; the SDK's TriggerAction skips it when IsEnabled is false, which
        /// this stub lacks.
        /// </summary>
        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>
    /// Actions added after Attach stay unattached, unlike the SDK's collection, which attaches them
    /// on insert.
    /// </summary>
    public class TriggerActionCollection : Collection<TriggerAction>
    {
    }

    public abstract class TriggerBase
    {
        public TriggerActionCollection Actions { get; } = new TriggerActionCollection();

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            foreach (var action in Actions)
                action.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            foreach (var action in Actions)
                action.Detach();
            AssociatedObject = null;
        }

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
                action.CallInvoke(parameter);
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }
    }

    /// <summary>Runs its actions whenever the source object raises the named event.</summary>
    public class EventTrigger : TriggerBase
    {
        private object sourceObject;
        private Delegate handler;

        public string EventName { get; set; }

        public object SourceObject
        {
            get => sourceObject;
            set
            {
                Unhook();
                sourceObject = value;
                if (AssociatedObject != null)
                    Hook();
            }
        }

        protected virtual string GetEventName() => EventName;

        protected virtual void OnEvent(EventArgs eventArgs) => InvokeActions(eventArgs);

        protected override void OnAttached() => Hook();

        protected override void OnDetaching() => Unhook();

        private void Hook()
        {
            var source = sourceObject ?? AssociatedObject;
            var info = source?.GetType().GetEvent(GetEventName() ?? string.Empty);
            if (info == null)
                return;
            var method = typeof(EventTrigger).GetMethod(nameof(OnSourceEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            handler = Delegate.CreateDelegate(info.EventHandlerType, this, method);
            info.AddEventHandler(source, handler);
        }

        private void Unhook()
        {
            var source = sourceObject ?? AssociatedObject;
            if (handler == null || source == null)
                return;
            source.GetType().GetEvent(GetEventName() ?? string.Empty)?.RemoveEventHandler(source, handler);
            handler = null;
        }

        private void OnSourceEvent(object sender, EventArgs e) => OnEvent(e);
    }
}
