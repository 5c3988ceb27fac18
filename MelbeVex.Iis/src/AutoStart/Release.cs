/*
 * Wraps a delegate as an IDisposable, so anything that disposes objects, such as a request's
 * dispose list, will run it.
 */
using System;

namespace MelbeVex.Iis.AutoStart
{
    /// <summary>
    /// Class for handling appliance Disposal
    /// </summary>
    internal class Release : IDisposable
    {
        private readonly Action _release;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="action">Action to be done on dispose</param>
        public Release(Action action)
        {
            _release = action;
        }

        /// <see cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            // Runs the action on every call, so a second Dispose runs it again.
            _release.Invoke();
        }
    }
}
