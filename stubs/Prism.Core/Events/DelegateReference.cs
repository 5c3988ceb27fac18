// Stands in for Prism's Prism.Events delegate references (package Prism.Core, not served here).
using System;
using System.Reflection;

namespace Prism.Events
{
    /// <summary>
    /// Holds a subscriber delegate either strongly or, when the reference is not kept alive, as a
    /// weak reference to the delegate's target plus its method, so that a subscription does not
    /// keep its subscriber from being collected. A delegate without target (a static method) is
    /// always held strongly.
    /// </summary>
    public class DelegateReference
    {
        private readonly Delegate _strongDelegate;
        private readonly WeakReference _weakTarget;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (@delegate == null)
            {
                throw new ArgumentNullException(nameof(@delegate));
            }

            if (keepReferenceAlive || @delegate.Target == null)
            {
                _strongDelegate = @delegate;
            }
            else
            {
                _weakTarget = new WeakReference(@delegate.Target);
                _method = @delegate.GetMethodInfo();
                _delegateType = @delegate.GetType();
            }
        }

        /// <summary>
        /// The delegate, or null once its target has been collected.
        /// </summary>
        public Delegate Target
        {
            get
            {
                if (_strongDelegate != null)
                {
                    return _strongDelegate;
                }

                var target = _weakTarget.Target;
                return target == null ? null : _method.CreateDelegate(_delegateType, target);
            }
        }

        /// <summary>
        /// Whether this reference points at the given delegate (same target and method), without
        /// creating a new delegate.
        /// </summary>
        public bool TargetEquals(Delegate @delegate)
        {
            if (@delegate == null)
            {
                return false;
            }

            if (_strongDelegate != null)
            {
                return _strongDelegate.Equals(@delegate);
            }

            return ReferenceEquals(_weakTarget.Target, @delegate.Target) && _method.Equals(@delegate.GetMethodInfo());
        }
    }
}
