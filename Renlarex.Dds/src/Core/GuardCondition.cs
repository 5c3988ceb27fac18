using Renlarex.Dds.NativeInterface.Core;
using System;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// A special implementation of <see cref="Condition"/> that allows
    /// for the application to manually trigger its value.
    /// </summary>
    public class GuardCondition:Condition, IDisposable
    {
        public GuardCondition()
        {
            Native = new NativeGuardCondition(this);
        }

        internal NativeGuardCondition Native { get; }

        internal override NativeCondition NativeCondition  => Native;

        /// <summary>
        /// Gets or sets the trigger value of the <see cref="GuardCondition"/>.
        /// </summary>
        /// <returns>current <see cref="GuardCondition"/> trigger value.</returns>
        public new bool TriggerValue
        {
            // The getter reads through the base Condition and the setter writes to the native
            // guard condition. Through a Condition-typed reference only the base member is
            // reached.
            get => base.TriggerValue;
            set => Native.SetTriggerValue(value);
        }


        /// <summary>
        /// Calls <see cref="Dispose(bool)"/>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a value indicating
        /// if this <see cref="GuardCondition"/>
        /// has been disposed.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Disposed is set before the native condition is released. A throwing native dispose is
        /// therefore not attempted again, and a reentrant call returns at once.
        /// </summary>
        private protected virtual void Dispose(bool freeManagedResources)
        {
            if (Disposed) return;
            Disposed = true;

            // With freeManagedResources false, the native condition is left untouched.
            if (freeManagedResources)
            {
                NativeCondition.Dispose();
            }
        }
    }
}
